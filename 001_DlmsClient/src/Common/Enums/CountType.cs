namespace Dlms.Client.Common.Enums;

/// <summary>
/// What a cipher call produces: the tag, the ciphered data, or the whole packet with security
/// byte and invocation counter.
/// </summary>
[Flags]
public enum CountType
{
    Tag = 0x1,
    Data = 0x2,
    Packet = Tag | Data,
}
