/*
 * Gateway settings held as meter values: a timeout and a gateway type.
 */
using System.Net.Security;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;

public class GatewayModel
{
    public MeterValue<uint> GatewayTimeout { get; set; } = new();
    public MeterValue<GatewayType> GatewayType { get; set; } = new();
}
