namespace Dlms.Client.LinkInterface;

/// <summary>
/// One frame received by the link, or the reason why none was received.
/// </summary>
public class LinkLevelRecivedData
{
    public LinkLevelRecivedData(IEnumerable<byte> data)
    {
        Data = new List<byte>(data);
        Error = LinkLevelError.None;
        Message = "";
    }

    public LinkLevelRecivedData(LinkLevelError error, string message)
    {
        Data = new List<byte>();
        Error = error;
        Message = message;
    }

    public bool IsOk => Error == LinkLevelError.None;

    /// <summary>
    /// Frame bytes. Mutable: the HDLC parser consumes it and joins segments into it.
    /// </summary>
    public List<byte> Data { get; set; }

    public LinkLevelError Error { get; }

    public string Message { get; }
}
