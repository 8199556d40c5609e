/*
 * Reads and writes a ProtocolManagerModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.ProtocolManager;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IProtocolManagerService
{
    Task<ProtocolManagerModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, ProtocolManagerModel model);
}
