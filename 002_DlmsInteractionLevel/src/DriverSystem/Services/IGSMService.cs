/*
 * Reads and writes a GsmModel; Reset takes only the manager. All three members are asynchronous.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.GSM;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IGSMService
{
    Task<GsmModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, GsmModel model);

    Task<bool> Reset(DlmsManager dlmsManager);
}
