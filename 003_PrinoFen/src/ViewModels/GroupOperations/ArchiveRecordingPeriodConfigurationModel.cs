namespace PrinoFen.ViewModels.GroupOperations;

/// <summary>
/// Saved form of a recording-period unit; Period is in seconds.
/// </summary>
public class ArchiveRecordingPeriodConfigurationModel(bool isEnabled, uint period)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public uint Period { get; set; } = period;
}
