/*
 * Wraps a Get-Request-Next as an I-frame command for the next data block; payload and description
 * come from the wrapped request.
 */
namespace Dlms.Client.DlmsCommands.Get;

public class GetRequestNextCommand : IFrameCommand
{
    private readonly GetRequestNext _request;

    public GetRequestNextCommand(GetRequestNext request)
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
