/*
 * Wraps an ISetRequest as a command whose frame bytes and description both come from that request.
 */
namespace Dlms.Client.DlmsCommands.Get;

public class SetRequestCommand : IFrameCommand, IDlmsCommand
{
    private readonly ISetRequest _request;

    public SetRequestCommand(ISetRequest request)
    {
        _request = request;
    }

    /// <summary>
    /// Rebuilds the bytes on each call by delegating to the request's GetData.
    /// </summary>
    public System.Collections.Generic.List<byte> GetFrame()
    {
        return _request.GetData();
    }

    public string GetDescription()
    {
        return _request.GetDescription();
    }
}
