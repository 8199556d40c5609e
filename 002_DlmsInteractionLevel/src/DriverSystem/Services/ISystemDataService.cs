/*
 * Read-only: returns a SystemDataModel through a DlmsManager.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.SystemData;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface ISystemDataService
{
    Task<SystemDataModel> Read(DlmsManager dlmsManager);
}
