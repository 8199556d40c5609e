/*
 * Shows a GsmStatus meter value as localized text. Description maps each known status to its text
 * and anything else to the unknown-status text.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueGSMStatus : ObservableMeterValue<GsmStatus>
{
    public string Description => Value switch
    {
        GsmStatus.None => StringResources.GsmStatusNone,
        GsmStatus.HomeNetwork => StringResources.GsmStatusHomeNetwork,
        GsmStatus.Searching => StringResources.GsmStatusSearching,
        GsmStatus.Denied => StringResources.GsmStatusDenied,
        GsmStatus.Roaming => StringResources.GsmStatusRoaming,
        _ => StringResources.GsmStatusUnknown,
    };

    /// <summary>
    /// Description is computed, so its change is raised by hand whenever Value changes.
    /// </summary>
    protected override void ValueChanged() => OnPropertyChanged(nameof(Description));
}
