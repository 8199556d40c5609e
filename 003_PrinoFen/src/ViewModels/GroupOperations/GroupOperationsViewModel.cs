using PrinoFen.Routing;

namespace PrinoFen.ViewModels.GroupOperations;

/// <summary>
/// Group operations page: reading one meter into a zip file, and writing a settings file.
/// </summary>
public class GroupOperationsViewModel : PageModelBase
{
    public ReadingGroupOperationsViewModel ReadingViewModel { get; }

    public WritingGroupOperationsViewModel WritingViewModel { get; } = new();

    public GroupOperationsViewModel(HistoryRouter<PageModelBase> router)
    {
        ReadingViewModel = new ReadingGroupOperationsViewModel(router);
    }
}
