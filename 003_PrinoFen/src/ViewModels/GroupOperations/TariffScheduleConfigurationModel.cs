/*
 * Saved form of the tariff schedule unit: its enabled flag, file name and the schedule, which may
 * be null.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.TariffSchedule;

namespace PrinoFen.ViewModels.GroupOperations;

public class TariffScheduleConfigurationModel(bool isEnabled, string fileName, DlmsTariffScheduleModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public string FileName { get; set; } = fileName;
    public DlmsTariffScheduleModel? Model { get; set; } = model;
}
