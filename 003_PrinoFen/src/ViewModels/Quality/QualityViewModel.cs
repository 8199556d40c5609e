using PrinoFen.ViewModels.Quality.Harmonics;

namespace PrinoFen.ViewModels.Quality;

/// <summary>
/// Power-quality page: current indicators, the quality report and the harmonics, each with its own
/// commands.
/// </summary>
public class QualityViewModel : PageModelBase
{
    public CurrentQualityViewModel CurrentQualityViewModel { get; } = new();
    public QualityReportControlViewModel QualityReportViewModel { get; } = new();
    public HarmonicsViewModel HarmonicsViewModel { get; } = new();
}
