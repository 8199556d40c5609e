namespace Dlms.Client.DlmsCommands.Get;

/// <summary>
/// Globally ciphered set request built around the plain one.
/// </summary>
public class GloSetRequestCommand : IFrameCommand
{
    private readonly IDlmsCommand _command;
    private readonly DlmsSession _session;

    public GloSetRequestCommand(IDlmsCommand command, DlmsSession session)
    {
        _command = command;
        _session = session;
    }

    public List<byte> GetFrame()
    {
        // 0xC9 is glo-set-request.
        return _session.Cipher.Encrypt((byte)0xC9, _session.Cipher.SystemTitle, _command.GetFrame().ToArray()).ToList();
    }

    public string GetDescription()
    {
        return "GloSetRequest " + _command.GetDescription();
    }
}
