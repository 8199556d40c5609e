// Stand-in for an electricity meter (a device): the meter's end of one link (TCP or serial).
using System.Text;
using Dlms.Client.LinkInterface;

namespace MeterSimulator;

/// <summary>
/// Reads a byte stream and splits it into HDLC frames with 001's splitter. With a modem it first
/// answers the AT dialogue of the CSD link (ATZ, AT+CBST, ATD → CONNECT), and after "+++" it is
/// back in command mode until the next ATD.
/// </summary>
internal class MeterLink : BaseDlmsLinkInterface
{
    private readonly Stream _stream;
    private readonly bool _modem;
    private readonly StringBuilder _command = new();
    private readonly SemaphoreSlim _writeLock = new(1, 1);
    private bool _dataMode;
    private Task? _readTask;

    public MeterLink(Stream stream, bool modem)
    {
        _stream = stream;
        _modem = modem;
        _dataMode = !modem;
    }

    /// <summary>
    /// Raised when a call is dialled or hung up, so the HDLC state starts afresh.
    /// </summary>
    public event Action? CallChanged;

    public bool IsOpen => _readTask != null && !_readTask.IsCompleted;

    public void Start(CancellationToken token)
    {
        _readTask = ReadLoop(token);
    }

    public Task<LinkLevelRecivedData> Next(int timeout, CancellationToken token) => WaitRecivedFrame(timeout, token);

    public async Task Send(byte[] data)
    {
        await _writeLock.WaitAsync();
        try
        {
            await _stream.WriteAsync(data);
            await _stream.FlushAsync();
        }
        finally
        {
            _writeLock.Release();
        }
    }

    private async Task ReadLoop(CancellationToken token)
    {
        var buffer = new byte[4096];
        try
        {
            while (!token.IsCancellationRequested)
            {
                int count = await _stream.ReadAsync(buffer, token);
                if (count == 0)
                    return;
                if (!_dataMode)
                {
                    await Command(Encoding.ASCII.GetString(buffer, 0, count));
                }
                else if (_modem && Encoding.ASCII.GetString(buffer, 0, count) == "+++")
                {
                    // The escape sequence comes alone between two guard pauses.
                    _dataMode = false;
                    await Reply("OK");
                }
                else
                {
                    AddRecivedData(buffer, count);
                }
            }
        }
        catch (Exception)
        {
            // The peer closed the link or the meter is stopping.
        }
    }

    private async Task Command(string text)
    {
        foreach (var c in text)
        {
            if (c != '\r' && c != '\n')
            {
                _command.Append(c);
                continue;
            }
            var line = _command.ToString().Trim().ToUpperInvariant();
            _command.Clear();
            if (line.StartsWith("ATD"))
            {
                await Reply("CONNECT 9600");
                _dataMode = true;
                CallChanged?.Invoke();
                return;
            }
            if (line.StartsWith("ATH"))
                CallChanged?.Invoke();
            if (line.StartsWith("AT"))
                await Reply("OK");
        }
    }

    private Task Reply(string text) => Send(Encoding.ASCII.GetBytes("\r\n" + text + "\r\n"));
}
