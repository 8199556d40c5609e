/*
 * Wraps a Get-Request-Normal as an I-frame command; its frame payload and description come
 * straight from the wrapped request.
 */
namespace Dlms.Client.DlmsCommands.Get;

public class GetRequestCommand : IFrameCommand
{
    private readonly GetRequestNormal _request;

    public GetRequestCommand(GetRequestNormal request)
    {
        _request = request;
    }

    public List<byte> GetFrame()
    {
        return _request.GetData();
    }

    public string GetDescription()
    {
        return _request.GetDescription();
    }
}
