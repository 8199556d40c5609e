/*
 * Byte key types 0 to 3; Unicast, Broadcast, Password and Encryption are aliases of those values.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;

public enum GlobalKeyType : byte
{
    UnicastEncryption,
    BroadcastEncryption,
    Authentication,
    Kek,
    Unicast = UnicastEncryption,
    Broadcast = BroadcastEncryption,
    Password = Authentication,
    Encryption = UnicastEncryption
}
