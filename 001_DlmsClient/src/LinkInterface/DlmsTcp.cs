using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Dlms.Client.LinkInterface;

/// <summary>
/// DLMS link over a TCP connection to the meter; the stream carries plain HDLC frames.
/// </summary>
public class DlmsTcp : BaseDlmsLinkInterface, IDlmsLinkInterface
{
    private readonly string _ip;

    private readonly int _port;

    private TcpClient? _client;

    private CancellationTokenSource? _readCancel;

    private Task? _readTask;

    public DlmsTcp(string ip, int port)
    {
        _ip = ip;
        _port = port;
    }

    public int Timeout { get; set; } = 25000;

    /// <summary>
    /// True while the connection is up; the read loop ends when the peer closes it.
    /// </summary>
    public bool IsOpen => _readTask != null && !_readTask.IsCompleted;

    public string LinkDescription => $"TCP {_ip}:{_port}";

    /// <summary>
    /// Connects anew, giving up after Timeout ms.
    /// </summary>
    public async Task<bool> Open()
    {
        Close();

        var client = new TcpClient();
        try
        {
            using var connectCancel = new CancellationTokenSource(Timeout);
            await client.ConnectAsync(_ip, _port, connectCancel.Token);
        }
        catch (Exception)
        {
            client.Dispose();
            return false;
        }

        _client = client;
        _readCancel = new CancellationTokenSource();
        _readTask = ReadStream(client.GetStream(), _readCancel.Token);
        return true;
    }

    public void Close()
    {
        _readCancel?.Cancel();
        _client?.Dispose();
        _readCancel?.Dispose();
        _client = null;
        _readCancel = null;
        _readTask = null;
        ClearRecivedData();
    }

    public async Task Send(byte[] data)
    {
        if (_client == null)
        {
            throw new InvalidOperationException("TCP link is not open");
        }
        await _client.GetStream().WriteAsync(data);
    }

    public Task<LinkLevelRecivedData> Recieve(CancellationToken token)
    {
        return WaitRecivedFrame(Timeout, token);
    }

    /// <summary>
    /// ICMP ping of the meter's host.
    /// </summary>
    public async Task<IPStatus?> Ping()
    {
        using var ping = new Ping();
        var reply = await ping.SendPingAsync(_ip, Timeout);
        return reply.Status;
    }
}
