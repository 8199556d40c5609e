/*
 * Read returns a PushSetupModelWithState; Write takes a PushSetupModel and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Push;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IPushSetupService
{
    Task<PushSetupModelWithState> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, PushSetupModel model);
}
