/*
 * Reads and writes an IECModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.IEC;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IIECService
{
    Task<IECModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, IECModel model);
}
