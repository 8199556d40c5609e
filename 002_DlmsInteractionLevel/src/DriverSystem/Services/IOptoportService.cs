/*
 * Reads and writes an OptoportModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Optoport;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IOptoportService
{
    Task<OptoportModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, OptoportModel model);
}
