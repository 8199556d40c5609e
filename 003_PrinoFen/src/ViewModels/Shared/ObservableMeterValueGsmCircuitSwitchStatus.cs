/*
 * Shows a circuit-switch status meter value as localized text; an unlisted status gives empty
 * text.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueGsmCircuitSwitchStatus : ObservableMeterValue<GsmCircuitSwitchStatus>
{
    public string Description => Value switch
    {
        GsmCircuitSwitchStatus.Inactive => StringResources.GsmCircuitSwitchStatusInactive,
        GsmCircuitSwitchStatus.IncomingCall => StringResources.GsmCircuitSwitchStatusIncomingCall,
        GsmCircuitSwitchStatus.Active => StringResources.GsmCircuitSwitchStatusActive,
        _ => string.Empty,
    };

    /// <summary>
    /// Description is computed, so its change is raised whenever Value changes.
    /// </summary>
    protected override void ValueChanged() => OnPropertyChanged(nameof(Description));
}
