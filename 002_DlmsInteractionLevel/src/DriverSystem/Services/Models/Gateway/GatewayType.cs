/*
 * Gateway types with implicit values, counting from Unknown at 0 to EthernetGsm at 6.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway
{
    public enum GatewayType
    {
        Unknown,
        Deactivated,
        EthernetRsOne,
        EthernetRsTwo,
        GsmRsOne,
        GsmRsTwo,
        EthernetGsm
    }
}
