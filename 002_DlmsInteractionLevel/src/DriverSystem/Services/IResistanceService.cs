/*
 * Reads and writes a ResistanceModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Resistance;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IResistanceService
{
    Task<ResistanceModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, ResistanceModel model);
}
