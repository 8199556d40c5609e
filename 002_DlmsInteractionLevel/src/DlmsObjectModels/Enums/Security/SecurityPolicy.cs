/*
 * Byte flags: bits 0 and 1 form the basic policy, and bits 2 to 7 hold the per-direction request
 * and response protections.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;

[Flags]
public enum SecurityPolicy : byte
{
    None = 0,
    Authenticated = 1,
    Encrypted = 2,
    /// <summary>
    /// Equals Authenticated | Encrypted, that is 1 | 2.
    /// </summary>
    AuthenticatedEncrypted = 3,
    AuthenticatedRequest = 1 << 2,
    EncryptedRequest = 1 << 3,
    DigitallySignedRequest = 1 << 4,
    AuthenticatedResponse = 1 << 5,
    EncryptedResponse = 1 << 6,
    DigitallySignedResponse = 1 << 7,
    Nothing = None
}
