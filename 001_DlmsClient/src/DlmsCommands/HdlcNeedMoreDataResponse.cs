using Dlms.Client.LinkInterface;

namespace Dlms.Client.DlmsCommands;

/// <summary>
/// One segment of a segmented HDLC frame; the segments received so far are chained through the previous one.
/// </summary>
public class HdlcNeedMoreDataResponse : IDlmsResponse
{
    private readonly HdlcNeedMoreDataResponse? _previous;
    private readonly List<byte> _info;

    /// <param name="data">Received frame, already reduced to its information field</param>
    /// <param name="previous">Segments received before this one</param>
    public HdlcNeedMoreDataResponse(LinkLevelRecivedData data, HdlcNeedMoreDataResponse? previous = null)
    {
        _info = new List<byte>(data.Data);
        _previous = previous;
    }

    /// <summary>
    /// Information of all segments so far, in order, as a new list.
    /// </summary>
    public List<byte> GetAllInfo()
    {
        var result = _previous?.GetAllInfo() ?? new List<byte>();
        result.AddRange(_info);
        return result;
    }
}
