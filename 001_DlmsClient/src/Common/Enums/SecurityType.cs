namespace Dlms.Client.Common.Enums;

/// <summary>
/// Protection applied to an APDU: the authentication and encryption bits (0x30) of the security
/// byte.
/// </summary>
public enum SecurityType : byte
{
    None = 0,
    Authentication = 0x10,
    Encryption = 0x20,
    AuthenticationEncryption = 0x30,
}
