using System.Net;
using System.Net.Sockets;

namespace Dlms.Client.LinkInterface;

/// <summary>
/// DLMS link where the application listens on a TCP port and the meter (or its modem) dials in.
/// Once a connection is accepted it is used like DlmsTcp.
/// </summary>
public class DlmsServerTcp : BaseDlmsLinkInterface, IDlmsLinkInterface, IDlmsInterfaceConnectionWait
{
    private readonly int _port;

    private TcpListener? _listener;

    private CancellationTokenSource? _waitCancel;

    private TcpClient? _client;

    private CancellationTokenSource? _readCancel;

    private Task? _readTask;

    public DlmsServerTcp(int port)
    {
        _port = port;
    }

    public event Action? OnClientConnected;

    public int Timeout { get; set; } = 25000;

    public bool IsOpen => _readTask != null && !_readTask.IsCompleted;

    public string LinkDescription => $"TCP server :{_port}";

    /// <summary>
    /// Listens until one client connects, then raises OnClientConnected. Never throws: a port that
    /// cannot be opened or a stopped wait just ends it.
    /// </summary>
    public async Task StartWaitConnection()
    {
        StopWaitConnection();
        Close();

        var waitCancel = new CancellationTokenSource();
        _waitCancel = waitCancel;
        TcpClient client;
        try
        {
            _listener = new TcpListener(IPAddress.Any, _port);
            _listener.Start();
            client = await _listener.AcceptTcpClientAsync(waitCancel.Token);
        }
        catch (Exception)
        {
            return;
        }
        finally
        {
            _listener?.Stop();
            _listener = null;
        }

        _client = client;
        _readCancel = new CancellationTokenSource();
        _readTask = ReadStream(client.GetStream(), _readCancel.Token);
        OnClientConnected?.Invoke();
    }

    public void StopWaitConnection()
    {
        _waitCancel?.Cancel();
        _waitCancel = null;
        _listener?.Stop();
    }

    /// <summary>
    /// Opens nothing: true while the accepted connection is up.
    /// </summary>
    public Task<bool> Open()
    {
        return Task.FromResult(IsOpen);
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
            throw new InvalidOperationException("No meter connected");
        }
        await _client.GetStream().WriteAsync(data);
    }

    public Task<LinkLevelRecivedData> Recieve(CancellationToken token)
    {
        return WaitRecivedFrame(Timeout, token);
    }
}
