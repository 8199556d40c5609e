/*
 * Page model that exposes a single ImpulseViewModel, created with the page, as Model.
 */
namespace PrinoFen.ViewModels.Configuration.ImpulseSettings;

public class ImpulseSettingsViewModel : PageModelBase
{
    public ImpulseViewModel Model { get; } = new();
}
