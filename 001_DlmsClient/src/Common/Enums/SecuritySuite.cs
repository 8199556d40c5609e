namespace Dlms.Client.Common.Enums;

/// <summary>
/// Security suite id: the low bits of the security byte and the value of attribute 3 of the
/// security setup object.
/// </summary>
public enum SecuritySuite : byte
{
    /// <summary>
    /// Suite 0: AES-GCM-128 with AES-128 key wrap.
    /// </summary>
    AesGcm128 = 0,
    Suite0 = AesGcm128,
    RSAAES = AesGcm128,

    /// <summary>
    /// Suite 1: ECDH-ECDSA-AES-GCM-128-SHA-256.
    /// </summary>
    EcdhEcdsaAesGcm128Sha256 = 1,

    /// <summary>
    /// Suite 2: ECDH-ECDSA-AES-GCM-256-SHA-384.
    /// </summary>
    EcdhEcdsaAesGcm256Sha384 = 2,

    /// <summary>
    /// Suite 3: Kuznyechik in CTR mode with CMAC (GOST profile).
    /// </summary>
    KuznCtrCMAC = 3,
    KuznechikCtrCMAC = KuznCtrCMAC,
    Kuzn = KuznCtrCMAC,
    GK_GMAC = KuznCtrCMAC,
    Suite3 = KuznCtrCMAC,
}
