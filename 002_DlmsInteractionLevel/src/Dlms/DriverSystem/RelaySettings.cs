/*
 * Lists the disconnect control modes a relay offers; null when unspecified.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;

namespace Dlms.DriverSystem;

public class RelaySettings
{
    public ControlMode[]? AvailableModes { get; set; }
}
