using Dlms.Client.Common.Enums;

namespace Dlms.Client.Apdu;

/// <summary>
/// Base of the xDLMS requests; the tag is their first byte.
/// </summary>
public abstract class BaseAPDU
{
    public CommandTag Tag { get; protected set; }
}
