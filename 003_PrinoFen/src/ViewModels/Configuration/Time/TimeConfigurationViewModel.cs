/*
 * Groups the clock setup, summer-time and SNTP view models under one time configuration page.
 */
namespace PrinoFen.ViewModels.Configuration.Time
{
    public class TimeConfigurationViewModel : PageModelBase
    {
        /// <summary>
        /// Each child is created once with the page and has no setter, so bindings always reach the
        /// same instance.
        /// </summary>
        public ClockSetupViewModel ClockSetup { get; } = new ClockSetupViewModel();
        public OtherClockSetingsViewModel OtherClockSetings { get; } = new OtherClockSetingsViewModel();
        public SntpSetingsViewModel SntpSetings { get; } = new SntpSetingsViewModel();

        public TimeConfigurationViewModel() : base()
        {

        }
    }
}
