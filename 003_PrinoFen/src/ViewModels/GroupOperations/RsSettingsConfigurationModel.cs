/*
 * Saved form of the RS settings unit: its enabled flag and settings, possibly null.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Rs;

namespace PrinoFen.ViewModels.GroupOperations;

public class RsSettingsConfigurationModel(bool isEnabled, RsModels? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public RsModels? Model { get; set; } = model;
}
