using Dlms.Client.Common.Enums;

namespace Dlms.Client.Common.Security;

/// <summary>
/// Everything one cipher call needs: keys, nonce parts, security byte parts and what to output.
/// BaseDecrypt also fills it with the fields read from a received frame.
/// </summary>
public class AesGcmParameter
{
    public AesGcmParameter(
        byte tag,
        SecurityType security,
        ulong invocationCounter,
        byte[] systemTitle,
        byte[] blockCipherKey,
        byte[] authenticationKey,
        SecuritySuite suite)
    {
        Tag = tag;
        Security = security;
        InvocationCounter = invocationCounter;
        SystemTitle = systemTitle;
        BlockCipherKey = blockCipherKey;
        AuthenticationKey = authenticationKey;
        SecuritySuite = suite;
    }

    /// <summary>
    /// Ciphered APDU tag written in front of a packet, e.g. 0xC8 for glo-get-request.
    /// </summary>
    public byte Tag { get; set; }

    public SecurityType Security { get; set; }

    public ulong InvocationCounter { get; set; }

    /// <summary>
    /// Title of the sender; its 8 bytes start the nonce.
    /// </summary>
    public byte[] SystemTitle { get; set; }

    public byte[] BlockCipherKey { get; set; }

    public byte[] AuthenticationKey { get; set; }

    public SecuritySuite SecuritySuite { get; set; }

    public CountType Type { get; set; } = CountType.Packet;

    /// <summary>
    /// Tag computed by the last Encrypt call, or null when that call computed none.
    /// </summary>
    public byte[]? CountTag { get; set; }

    public byte[]? RecipientSystemTitle { get; set; }

    public byte[]? DateTime { get; set; }

    public byte[]? OtherInformation { get; set; }

    public int KeyParameters { get; set; }

    public byte[]? KeyCipheredData { get; set; }

    public List<byte>? CipheredContent { get; set; }
}
