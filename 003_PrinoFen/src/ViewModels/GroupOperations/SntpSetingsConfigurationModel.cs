/*
 * Saved form of the SNTP settings unit: its enabled flag and settings, possibly null.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Sntp;

namespace PrinoFen.ViewModels.GroupOperations;

public class SntpSetingsConfigurationModel(bool isEnabled, SntpModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public SntpModel? Model { get; set; } = model;
}
