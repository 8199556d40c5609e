/*
 * Saved entry of the limiter unit; null limiter settings turn the unit off when loaded.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace PrinoFen.ViewModels.GroupOperations;

public class LimiterSettingsConfigurationModel(bool isEnabled, LimiterSettingsModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public LimiterSettingsModel? Model { get; set; } = model;
}
