namespace Dlms.Client.Common.Enums;

/// <summary>
/// Authentication mechanism. The value is the last arc of the mechanism name OID
/// 2.16.756.5.8.2.x sent in the AARQ and read back from the AARE.
/// </summary>
public enum SecurityMechanism : byte
{
    None = 0,

    /// <summary>
    /// Low level security: the password is sent as is.
    /// </summary>
    Low = 1,

    /// <summary>
    /// High level security, manufacturer specific: the challenge is encrypted with AES-128 keyed
    /// by the password.
    /// </summary>
    High = 2,

    /// <summary>
    /// Used to wrap a new HLS secret with the current password; SecureHelper handles it as
    /// <see cref="High"/>.
    /// </summary>
    SHA256 = High,

    /// <summary>
    /// High level security with AES-GMAC.
    /// </summary>
    HighGMAC = 5,

    /// <summary>
    /// HighGMAC with an AES-GCM cipher (suite 0).
    /// </summary>
    GOST = HighGMAC,

    /// <summary>
    /// High level security with Kuznyechik CMAC (Р 1323565.1 GOST profile). It must stay the
    /// largest value: only mechanisms from <see cref="GOST"/> up get a cipher.
    /// </summary>
    HighCMAC = 8,

    /// <summary>
    /// HighCMAC with a Kuznyechik cipher (suite 3).
    /// </summary>
    GOST_STB = HighCMAC,
}
