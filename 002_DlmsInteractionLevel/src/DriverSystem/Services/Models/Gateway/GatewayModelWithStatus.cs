/*
 * Adds the gateway's connection status, as one more meter value, to the gateway settings.
 */
using System.Net.Security;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;

public class GatewayModelWithStatus:GatewayModel
{
    public MeterValue<GatewayConnectionStatus> GatewayConnectionStatus { get; set; } = new();
}
