/*
 * GetState yields a ControlState or null; Connect and Disconnect take only the manager, while
 * WriteValue sets a ControlMode.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IDisconnectObjectService
{
    Task<ControlState?> GetState(DlmsManager dlmsManager);

    Task<bool> Connect(DlmsManager dlmsManager);

    Task<bool> Disconnect(DlmsManager dlmsManager);

    Task<bool> WriteValue(DlmsManager instance, ControlMode controlMode);
}
