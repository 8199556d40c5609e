/*
 * Saved entry of the other-clock unit: its enabled flag and the summer-time flag.
 */
namespace PrinoFen.ViewModels.GroupOperations;

public class OtherClockSettingsConfigurationModel(bool isEnabled, bool isSummerTimeEnabled)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public bool IsSummerTimeEnabled { get; set; } = isSummerTimeEnabled;
}
