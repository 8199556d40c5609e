/*
 * Saved entry of the optoport unit: its enabled flag and the optoport settings, when present.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Optoport;

namespace PrinoFen.ViewModels.GroupOperations;

public class OptoportSettingsConfigurationModel(bool isEnabled, OptoportModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public OptoportModel? Model { get; set; } = model;
}
