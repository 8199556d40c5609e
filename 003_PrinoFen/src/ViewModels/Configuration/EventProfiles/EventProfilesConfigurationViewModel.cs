/*
 * Configuration page whose only content is a ResetModel child view model, created once per
 * instance.
 */
namespace PrinoFen.ViewModels.Configuration.EventProfiles
{
	public class EventProfilesConfigurationViewModel : PageModelBase
	{
		public EventProfilesConfigurationViewModel()
		{
		}

		public ResetEventProfilesListViewModel ResetModel { get; } = new ResetEventProfilesListViewModel();
	}
}
