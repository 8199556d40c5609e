using System.Security.Cryptography;

namespace Dlms.Client.Common.Security;

/// <summary>
/// Single-block AES-128 used by HLS mechanism High.
/// </summary>
public static class GXAes128
{
    /// <summary>
    /// Encrypts the 16-byte block in place (ECB, no padding) with the 16-byte key.
    /// </summary>
    public static void Encrypt(byte[] data, byte[] key)
    {
        using var aes = Aes.Create();
        aes.Key = key;
        aes.EncryptEcb(data, PaddingMode.None).CopyTo(data, 0);
    }
}
