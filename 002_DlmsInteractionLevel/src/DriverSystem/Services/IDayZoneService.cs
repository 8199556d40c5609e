/*
 * Reads and writes a DayZoneModel; unlike most services here, Write takes the model before the
 * manager.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.DayZones;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IDayZoneService
{
    Task<DayZoneModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DayZoneModel model, DlmsManager dlmsManager);
}
