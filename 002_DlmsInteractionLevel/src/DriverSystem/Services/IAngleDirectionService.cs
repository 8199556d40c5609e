/*
 * Reads and writes an AngleDirection through a DlmsManager; Write takes the manager first and
 * returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.CurrentReadings;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IAngleDirectionService
{
    Task<AngleDirection> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, AngleDirection model);
}
