/*
 * Saved entry of the impulse unit; Model is null when no impulse mode was selected at save.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput;

namespace PrinoFen.ViewModels.GroupOperations;

public class ImpulseSettingsConfigurationModel(bool isEnabled, ImpulseOutputModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public ImpulseOutputModel? Model { get; set; } = model;
}
