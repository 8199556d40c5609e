/*
 * Reads an ActivePowerForPeriodModel through a DlmsManager and writes one back, the write
 * returning a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.ActivePowerForPeriod;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IActivePowerForPeriodService
{
    Task<ActivePowerForPeriodModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, ActivePowerForPeriodModel model);
}
