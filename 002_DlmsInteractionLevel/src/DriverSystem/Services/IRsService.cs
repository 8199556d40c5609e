/*
 * Reads and writes one RsModels value; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Rs;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IRsService
{
    Task<RsModels> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, RsModels model);
}
