namespace PrinoFen.ViewModels.Configuration.Theresholds;

/// <summary>
/// Page wrapper; the threshold logic lives in the TheresholdsViewModel it creates.
/// </summary>
public class TheresholdsPageViewModel : PageModelBase
{
    public TheresholdsViewModel Theresholds { get; } = new();
}
