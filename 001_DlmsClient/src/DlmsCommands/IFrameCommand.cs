namespace Dlms.Client.DlmsCommands;

/// <summary>
/// A command whose frame is an xDLMS APDU sent in an HDLC I-frame.
/// </summary>
public interface IFrameCommand : IDlmsCommand
{
}
