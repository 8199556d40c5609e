/*
 * Lists the disconnect-control modes available for a meter's relay, as a plain array for JSON
 * serialization.
 */
namespace Dlms.DriverSystem.Dto;

using DisconnectControl = Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;

public class RelaySettingsDto
{
    public DisconnectControl.ControlMode[] AvailableModes { get; set; }

    public RelaySettingsDto() { }

    public RelaySettingsDto(DisconnectControl.ControlMode[] modes)
    {
        AvailableModes = modes;
    }
}
