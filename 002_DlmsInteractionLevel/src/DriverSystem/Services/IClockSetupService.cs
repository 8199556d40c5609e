/*
 * UpdateClock returns a ClockModel; WriteTimeHard takes the DlmsDateTime first and the manager
 * second.
 */
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Clock;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IClockSetupService
{
    Task<ClockModel> UpdateClock(DlmsManager instance);

    Task<bool> WriteTimeHard(DlmsDateTime time, DlmsManager instance);
}
