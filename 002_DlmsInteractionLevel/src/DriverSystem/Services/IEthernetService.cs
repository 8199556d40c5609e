/*
 * Reads and writes an EthernetModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IEthernetService
{
    Task<EthernetModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, EthernetModel model);
}
