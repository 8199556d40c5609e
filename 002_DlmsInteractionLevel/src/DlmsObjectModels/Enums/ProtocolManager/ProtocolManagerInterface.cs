/*
 * Byte interface identifiers, numbered 0 to 5 from RS1 through Gsm.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager;

public enum ProtocolManagerInterface : byte
{
    RS1,
    RS2,
    Opto,
    Eth1,
    Eth2,
    Gsm
}
