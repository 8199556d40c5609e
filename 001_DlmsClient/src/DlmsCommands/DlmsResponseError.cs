using Dlms.Client.LinkInterface;

namespace Dlms.Client.DlmsCommands;

/// <summary>
/// Returned instead of a response when a command fails.
/// </summary>
public class DlmsResponseError : IDlmsResponse
{
    public DlmsResponseErrorLevel Level { get; }

    public string Message { get; }

    public DlmsResponseError()
        : this(DlmsResponseErrorLevel.Other, "No response")
    {
    }

    /// <summary>
    /// Error reported by the link interface
    /// </summary>
    public DlmsResponseError(LinkLevelRecivedData received)
        : this(DlmsResponseErrorLevel.LinkError, received.Message)
    {
    }

    public DlmsResponseError(DlmsResponseErrorLevel level, string message)
    {
        Level = level;
        Message = message;
    }
}
