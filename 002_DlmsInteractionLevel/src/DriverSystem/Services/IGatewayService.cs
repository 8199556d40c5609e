/*
 * Read returns a GatewayModelWithStatus; Write takes a GatewayModel and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IGatewayService
{
    Task<GatewayModelWithStatus> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, GatewayModel model);
}
