/*
 * Three modem modes pinned to explicit integer values 0, 1 and 2.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services.Models.GSM
{
    public enum ModemMode
    {
        CSD = 0,
        Client = 1,
        Server = 2,
    }
}
