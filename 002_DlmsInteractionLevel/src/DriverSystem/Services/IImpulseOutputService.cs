/*
 * Reads and writes an ImpulseOutputModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IImpulseOutputService
{
    Task<ImpulseOutputModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, ImpulseOutputModel model);
}
