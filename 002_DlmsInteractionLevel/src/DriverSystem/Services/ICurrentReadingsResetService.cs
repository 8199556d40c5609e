/*
 * Two reset operations on the device behind a DlmsManager, each returning a bool.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface ICurrentReadingsResetService
{
    Task<bool> ResetCurrentReadings(DlmsManager dlmsManager);

    Task<bool> ResetMaxPower(DlmsManager dlmsManager);
}
