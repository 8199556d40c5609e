/*
 * Reads and writes a DlmsTariffScheduleModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.TariffSchedule;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface ITariffScheduleService
{
    Task<DlmsTariffScheduleModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, DlmsTariffScheduleModel model);
}
