namespace Dlms.Client.DlmsCommands.Get;

/// <summary>
/// Globally ciphered get request (normal or next) built around the plain one.
/// </summary>
public class GloGetRequest : IFrameCommand
{
    private readonly IFrameCommand _command;
    private readonly DlmsSession _session;

    public GloGetRequest(IFrameCommand command, DlmsSession session)
    {
        _command = command;
        _session = session;
    }

    public List<byte> GetFrame()
    {
        // 0xC8 is glo-get-request; the client's own system title goes into the nonce.
        return _session.Cipher.Encrypt((byte)0xC8, _session.Cipher.SystemTitle, _command.GetFrame().ToArray()).ToList();
    }

    public string GetDescription()
    {
        return "GloGetRequest " + _command.GetDescription();
    }
}
