/*
 * Saved entry of the GSM unit: its enabled flag and the GSM settings, if any.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.GSM;

namespace PrinoFen.ViewModels.GroupOperations;

public class GsmSettingsConfigurationModel(bool isEnabled, GsmModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public GsmModel? Model { get; set; } = model;
}
