namespace Dlms.Client.DataLinkLayer.HdlcProtocol;

/// <summary>
/// HDLC commands and responses the client knows. The wire values are in HdlcControl.
/// </summary>
public enum HdlcCommand
{
    I,
    RR,
    UI,
    SNRM,
    DISC,
    UA
}
