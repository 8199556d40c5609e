using Dlms.Client.Common.Enums;

namespace Dlms.Client.Common.Security;

/// <summary>
/// Keys, titles and counters of a ciphered association, and the cipher that applies them to
/// whole APDUs.
/// </summary>
public class DlmsCiphering
{
    /// <summary>
    /// Default keys, as used by many test meters: block cipher key 00..0F, authentication key
    /// D0..DF.
    /// </summary>
    private static readonly byte[] DefaultBlockCipherKey =
        { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F };

    private static readonly byte[] DefaultAuthenticationKey =
        { 0xD0, 0xD1, 0xD2, 0xD3, 0xD4, 0xD5, 0xD6, 0xD7, 0xD8, 0xD9, 0xDA, 0xDB, 0xDC, 0xDD, 0xDE, 0xDF };

    /// <summary>
    /// AES-GCM-128 with authenticated encryption, the default keys and counter 0.
    /// </summary>
    public DlmsCiphering(byte[] systemTitle)
        : this(0, systemTitle, DefaultBlockCipherKey.ToArray(), DefaultAuthenticationKey.ToArray(),
            SecurityType.AuthenticationEncryption, SecuritySuite.AesGcm128, new AesChippering())
    {
    }

    public DlmsCiphering(
        uint invocationCounter,
        byte[] systemTitle,
        byte[] blockCipherKey,
        byte[] authenticationKey,
        SecurityType security,
        SecuritySuite suite,
        BaseChippering chippering)
    {
        InvocationCounter = invocationCounter;
        SystemTitle = systemTitle;
        BlockCipherKey = blockCipherKey;
        AuthenticationKey = authenticationKey;
        Security = security;
        Suite = suite;
        Chippering = chippering;
    }

    /// <summary>
    /// The client's own system title (8 bytes).
    /// </summary>
    public byte[] SystemTitle { get; set; }

    /// <summary>
    /// Counter for the next ciphered APDU sent; Encrypt moves it on by one.
    /// </summary>
    public uint InvocationCounter { get; set; }

    /// <summary>
    /// Counter of the Kuznyechik key transfer IV, kept apart from the APDU counter.
    /// </summary>
    public uint KekInvocationCounter { get; set; }

    public byte[] BlockCipherKey { get; set; }

    public byte[] AuthenticationKey { get; set; }

    public SecuritySuite Suite { get; set; }

    public SecurityType Security { get; set; }

    public BaseChippering Chippering { get; set; }

    /// <summary>
    /// Returns the ciphered APDU: tag, A-XDR length, security byte, counter, content and, if
    /// authenticated, the 12-byte tag.
    /// </summary>
    public byte[] Encrypt(byte tag, byte[] systemTitle, byte[] plainText)
    {
        var p = new AesGcmParameter(tag, Security, InvocationCounter, systemTitle, BlockCipherKey,
            AuthenticationKey, Suite)
        {
            Type = CountType.Packet
        };

        var res = Chippering.Encrypt(p, plainText);
        InvocationCounter++;
        return res;
    }

    /// <summary>
    /// Deciphers a received APDU whose tag has already been taken off, so data starts at the
    /// A-XDR length. systemTitle is the meter's. Returns the inner APDU with its own tag.
    /// </summary>
    public byte[] Decrypt(byte[] systemTitle, List<byte> data, CommandTag tag)
    {
        var p = new AesGcmParameter((byte)tag, Security, 0, systemTitle, BlockCipherKey,
            AuthenticationKey, Suite)
        {
            Type = CountType.Packet
        };

        return Chippering.Decrypt(p, data, tag);
    }
}
