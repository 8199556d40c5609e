namespace Dlms.Client.DlmsCommands;

public enum DlmsResponseErrorLevel
{
    /// <summary>
    /// Nothing or an error came from the link interface (timeout, cancel)
    /// </summary>
    LinkError,
    /// <summary>
    /// Wrong CRC or frame counter
    /// </summary>
    HdlcFrameError,
    /// <summary>
    /// Unexpected frame content
    /// </summary>
    FrameInfoError,
    Other
}
