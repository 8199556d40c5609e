/*
 * Runs a DLMS link over a serial modem that dials a phone number and then carries raw frames. Open
 * goes through a command phase: it sends each init command and then ATD with the number, waits for
 * each expected reply, and switches _mode to Data only after CONNECT. The DataReceived handler
 * branches on _mode. In Command mode text goes into _atResponse for SendAtCommand to poll; in Data
 * mode bytes go to the inherited frame buffer and parser, and Recieve polls the resulting frame
 * queue. Close drops back to command mode to hang up before closing the port.
 */
using Microsoft.Extensions.Logging;
using System.IO.Ports;
using System.Text;

namespace Dlms.Client.LinkInterface;

/// <summary>
/// DLMS-линк поверх CSD (GSM circuit-switched data) через последовательный
/// внешний модем. Модем сам создаёт «виртуальный провод» — по нему идёт чистый HDLC.
/// Переводит модем в прозрачный режим данных — после установки mode=Data
/// порт ничем не отличается от прямого подключения.
/// </summary>
public class DlmsCsdSerialPort : BaseDlmsLinkInterface, IDlmsLinkInterface
{
    private readonly SerialPort _serialPort;

    private readonly string _phoneNumber;

    private readonly CsdModemSettings _settings;

    private readonly ILogger _logger;

    /// <summary>
    /// Decides where incoming bytes go. It starts as Command, the default enum value, and is set to
    /// Data only after a successful dial in Open.
    /// </summary>
    private CsdMode _mode;

    private readonly object _atSync = new object();

    /// <summary>
    /// Modem text since the last clear. Guarded by _atSync because the port event thread appends to
    /// it while SendAtCommand reads it.
    /// </summary>
    private readonly StringBuilder _atResponse = new StringBuilder();

    /// <summary>
    /// Limit for Recieve in milliseconds, counted in 100 ms steps; the default 25000 allows 250
    /// polls.
    /// </summary>
    public int Timeout { get; set; } = 25000;

    public DlmsCsdSerialPort(string name, string phoneNumber,
        CsdModemSettings modemSettings = null, ILogger logger = null,
        int baudrate = 9600, Parity parity = Parity.None,
        int dataBits = 8, StopBits stopBits = StopBits.One)
    {
        _phoneNumber = phoneNumber;
        _settings = modemSettings ?? new CsdModemSettings();
        _logger = logger;  // null — логи выключены
        _serialPort = new SerialPort(name, baudrate, parity, dataBits, stopBits);
        _serialPort.ReadBufferSize = 25000;
        _serialPort.DataReceived += SerialPortDataReceived;
    }

    /// <summary>
    /// False while the port is open but still dialling, so callers see the link as open only after
    /// CONNECT.
    /// </summary>
    public bool IsOpen => _serialPort.IsOpen && _mode == CsdMode.Data;

    public string LinkDescription => "CSD " + _phoneNumber;

    private static string ConvertParity(Parity parity)
    {
        if (parity == Parity.None)
        {
            return "N";
        }
        return parity.ToString();
    }

    private enum CsdMode
    {
        Command = 0,
        Data = 1
    }

    private void SerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        if (_mode == CsdMode.Command)
        {
            // Фаза модема: копим текст для поиска OK и ловли ошибок.
            var text = _serialPort.ReadExisting();
            lock (_atSync)
            {
                _atResponse.Append(text);
            }
            return;
        }

        // Фаза данных: копим сырые байты в _dataBuffer
        var incoming = new List<byte>(_serialPort.BytesToRead);
        while (_serialPort.BytesToRead > 0)
        {
            incoming.Add((byte)_serialPort.ReadByte());
        }

        // Держим _bufferSync только на время записи и разбора
        lock (_bufferSync)
        {
            if (incoming.Count > 0)
            {
                _dataBuffer.AddRange(incoming);
            }

            // Runs the inherited parser on every data-mode event, even when this event delivered
            // no new bytes.
            HandleRecivedData();
        }
    }

    public async Task<bool> Open()
    {
        try
        {
            lock (_bufferSync) 
            { 
                _dataBuffer.Clear();
                _recivedFrames.Clear(); 
            }
            lock (_atSync) { _atResponse.Clear(); }
            // Set before opening so the event handler treats any early bytes as modem text rather
            // than frame data.
            _mode = CsdMode.Command;
            _serialPort.Open();
        }
        catch (Exception ex)
        {
            Log("CSD open failed: " + ex.Message, isWarning: true);
            return false;
        }

        // Each init command must produce OK within CommandTimeoutMs. The first failure closes the
        // port and returns, so later commands and dialling are skipped.
        foreach (string cmd in _settings.InitCommands)
        {
            bool ok = await SendAtCommand(cmd, "OK", _settings.CommandTimeoutMs);
            if (!ok)
            {
                Log("CSD init failed on: " + cmd, isWarning: true);
                SafeClosePort();
                return false;
            }
        }

        // ATD<номер> — модем набирает номер и отвечает CONNECT при дозвоне
        bool dialled = await SendAtCommand("ATD" + _phoneNumber,
                                           "CONNECT", _settings.DialTimeoutMs);
        if (!dialled)
        {
            Log("CSD dial failed", isWarning: true);
            SafeClosePort();
            return false;
        }

        // Канал установлен. Данные пойдут мимо парсера строк.
        _mode = CsdMode.Data;
        Log("CSD connected");
        return true;
    }

    /// <summary>
    /// Clears the reply buffer, sends cmd followed by a carriage return, then checks the
    /// accumulated text every 100 ms; the default 3000 ms allows 30 checks. Evaluate tests for the
    /// expected word before the error markers, so a reply containing both counts as success.
    /// </summary>
    private async Task<bool> SendAtCommand(string cmd, string expected, int timeoutMs)
    {
        lock (_atSync) { _atResponse.Clear(); }

        Log("AT Send: " + cmd);
        _serialPort.Write(cmd + "\r");

        int passed = 0;
        while (passed < timeoutMs)
        {
            await Task.Delay(100);
            passed += 100;

            string text;
            lock (_atSync) { text = _atResponse.ToString(); }
            if (text.Length == 0)
            {
                continue;
            }

            AtEvaluation eval = CsdResponseEvaluator.Evaluate(text, expected);
            if (eval.Result == AtResult.Success)
            {
                Log("AT Recv: " + text.Trim());
                return true;
            }
            if (eval.Result == AtResult.Error)
            {
                Log($"AT Recv: {text.Trim()} (маркер: {eval.Marker})", isWarning: true);
                return false;
            }
        }

        Log("AT timeout: " + cmd, isWarning: true);
        return false;
    }

    public void Close()
    {
        try
        {
            // Hangup runs only when it is enabled, the link is in data mode and the port is still
            // open. Switching _mode first sends the modem's answers to +++ and ATH into the text
            // buffer instead of the frame parser.
            if (_settings.HangupOnClose && _mode == CsdMode.Data && _serialPort.IsOpen)
            {
                _mode = CsdMode.Command;
                // Перед +++ и после него нужна пауза ~1 с
                System.Threading.Thread.Sleep(1100);
                _serialPort.Write("+++");
                System.Threading.Thread.Sleep(1100);
                _serialPort.Write("ATH\r");
                System.Threading.Thread.Sleep(300);
                Log("CSD hangup");
            }
        }
        catch (Exception ex)
        {
            Log("CSD hangup error: " + ex.Message, isWarning: true);
        }
        finally
        {
            // Runs even if a hangup write threw, so the close is attempted and the mode reset in
            // every case.
            SafeClosePort();
            _mode = CsdMode.Command;
        }
    }

    /// <summary>
    /// Closes the port if it is open and swallows any exception, so failure paths and Close can
    /// call it without throwing.
    /// </summary>
    private void SafeClosePort()
    {
        try
        {
            if (_serialPort.IsOpen)
            {
                _serialPort.Close();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Polls the frame queue under _reciverSync every 100 ms and returns the first queued frame.
    /// Cancellation during a delay yields Canceled and running out of Timeout yields Timeout, both
    /// with an empty message. Each call returns at most one frame.
    /// </summary>
    public async Task<LinkLevelRecivedData> Recieve(CancellationToken token)
    {
        int passedTime = 0;
        while (passedTime < Timeout)
        {
            passedTime += 100;

            try
            {
                await Task.Delay(100, token);
            }
            catch (OperationCanceledException)
            {
                return new LinkLevelRecivedData(LinkLevelError.Canceled, "");
            }

            lock (_reciverSync)
            {
                if (_recivedFrames.Any())
                {
                    return new LinkLevelRecivedData(_recivedFrames.Dequeue());
                }
            }
        }

        return new LinkLevelRecivedData(LinkLevelError.Timeout, "");
    }

    public async Task Send(byte[] data)
    {
        // Writes the bytes synchronously; nothing in the method is awaited.
        _serialPort.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Logging is optional: with no logger passed to the constructor, every message is dropped.
    /// </summary>
    private void Log(string message, bool isWarning = false)
    {
        if (_logger == null)
        {
            return;
        }
        if (isWarning)
        {
            _logger.LogWarning(message);
        }
        else
        {
            _logger.LogInformation(message);
        }
    }
}
