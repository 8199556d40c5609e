using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PrinoFen.Assets;
using PrinoFen.Assets.StringTable;
using PrinoFen.Assets.StringTable.СurrentReadings;
using Dlms.ClientLayer;
using Dlms.DriverSystem;
using Dlms.ModelClientManager;
using Dlms.Session;
using PrinoFen.Controls.Dialogs;
using PrinoFen.Controls.Dialogs.Services;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.EventProfiles.Old;
using PrinoFen.Models;
using PrinoFen.Models.EnergyDocuments;

namespace PrinoFen.ViewModels.Configuration.CurrentReadings;

/// <summary>
/// Page container; both child view models are created once with the page and live as long as it
/// does.
/// </summary>
public class CurrentReadingsViewModel : PageModelBase
{
    /// <summary>
    /// Exposed get-only so bindings always see the same instances.
    /// </summary>
    public CurrentReadingsResetViewModel CurrentReadingsReset { get; } = new();
    public AngleDirectionViewModel AngleDirection { get; } = new();
}
