/*
 * Saved form of the thresholds unit: its enabled flag and its threshold values.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Theresholds;

namespace PrinoFen.ViewModels.GroupOperations;
public class TheresholdsConfigurationModel(bool isEnabled, TheresholdsModel model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public TheresholdsModel? Model { get; set; } = model;
}
