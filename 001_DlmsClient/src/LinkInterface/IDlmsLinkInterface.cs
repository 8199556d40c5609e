namespace Dlms.Client.LinkInterface;

/// <summary>
/// Transport that carries HDLC frames between the client and the meter.
/// </summary>
public interface IDlmsLinkInterface
{
    /// <summary>
    /// How long Recieve waits for a frame, ms.
    /// </summary>
    int Timeout { get; set; }

    bool IsOpen { get; }

    string LinkDescription { get; }

    Task<bool> Open();

    void Close();

    Task Send(byte[] data);

    /// <summary>
    /// Returns exactly one complete HDLC frame (both 0x7E flags included), or an error after
    /// Timeout ms or on cancel.
    /// </summary>
    Task<LinkLevelRecivedData> Recieve(CancellationToken token);
}
