/*
 * IsSupported is synchronous; Read and Write carry an SntpModel, and Sync takes only the manager.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Sntp;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface ISntpService
{
    bool IsSupported(DlmsManager dlmsManager);

    Task<SntpModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, SntpModel model);

    Task<bool> Sync(DlmsManager dlmsManager);
}
