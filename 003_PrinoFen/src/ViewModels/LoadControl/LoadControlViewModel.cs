/*
 * Combines the relay disconnect, limiter and other load-control sections into one page model, each
 * section created along with the page.
 */
namespace PrinoFen.ViewModels.LoadControl
{
    public class LoadControlViewModel : PageModelBase
    {
        public DisconnectObjectModel DisconnectObject { get; set; } = new DisconnectObjectModel();
        public LimitersObjectViewModel LimitersObject { get; set; } = new LimitersObjectViewModel();
        public LoadControlOtherSettingsViewModel LoadControlOtherSettingsObject { get; set; } = new LoadControlOtherSettingsViewModel();

    }
}
