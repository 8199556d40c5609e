/*
 * Groups the reset and angle-direction view models into one page model, with each child created
 * once and kept for the page's lifetime.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PrinoFen.Assets;
using Dlms.DriverSystem;
using PrinoFen.Managers;

namespace PrinoFen.ViewModels.Configuration.CurrentReadings;

public class CurrentReadingsViewModel : PageModelBase
{
    public CurrentReadingsResetViewModel CurrentReadingsReset { get; } = new();
    public AngleDirectionViewModel AngleDirection { get; } = new();
}
