/*
 * Saved entry of the clock unit: its enabled flag and the clock settings, when present.
 */
using PrinoFen.Managers.Services.Configuration.Time;

namespace PrinoFen.ViewModels.GroupOperations;

public class ClockSetupConfigurationModel(bool isEnabled, GroupClockModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public GroupClockModel? Model { get; set; } = model;
}
