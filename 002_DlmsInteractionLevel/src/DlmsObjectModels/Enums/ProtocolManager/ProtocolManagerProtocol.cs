/*
 * Protocols Off 0, IEC 1, SET 2, Modbus 4; the remaining names are aliases.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager;

public enum ProtocolManagerProtocol
{
    Off,
    IEC,
    SET,
    Modbus = 4,
    IecProtocol = IEC,
    ModbusProtocol = Modbus,
    P44Protocol = SET
}
