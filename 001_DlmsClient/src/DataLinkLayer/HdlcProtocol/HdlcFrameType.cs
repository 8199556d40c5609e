namespace Dlms.Client.DataLinkLayer.HdlcProtocol;

public enum HdlcFrameType
{
    /// <summary>
    /// Information frame
    /// </summary>
    IFrame,
    /// <summary>
    /// Supervisory frame
    /// </summary>
    SFrame,
    /// <summary>
    /// Unnumbered frame
    /// </summary>
    UFrame
}
