/*
 * Adapts a System.IO.Ports serial port to the link interface: chunks that arrive on the port's
 * event thread are appended to the base class's receive buffer, and Recieve waits there for a
 * whole frame for up to Timeout ms. Open and Close both empty that buffer, so bytes from an
 * earlier session are dropped.
 */
using System.IO.Ports;

namespace Dlms.Client.LinkInterface;

/// <summary>
/// DLMS link over a serial line (RS-485/RS-232 or the optical probe) carrying plain HDLC.
/// </summary>
public class DlmsSerialPort : BaseDlmsLinkInterface, IDlmsLinkInterface
{
    private readonly SerialPort _serialPort;

    public DlmsSerialPort(string name, int baudrate = 9600, Parity parity = Parity.None,
        int dataBits = 8, StopBits stopBits = StopBits.One)
    {
        _serialPort = new SerialPort(name, baudrate, parity, dataBits, stopBits);
        // Enlarges the driver-side buffer so long responses can accumulate between DataReceived
        // events.
        _serialPort.ReadBufferSize = 25000;
        _serialPort.DataReceived += SerialPortDataReceived;
    }

    public int Timeout { get; set; } = 25000;

    public bool IsOpen => _serialPort.IsOpen;

    public string LinkDescription => $"{_serialPort.PortName} {_serialPort.BaudRate}";

    /// <summary>
    /// Runs on the serial port's event thread.
    /// </summary>
    private void SerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        try
        {
            int count = _serialPort.BytesToRead;
            // The event can fire with nothing left to read, and returning then avoids handing on
            // an empty chunk.
            if (count == 0)
            {
                return;
            }
            var buffer = new byte[count];
            // Read may return fewer bytes than asked, so only the returned count is passed on.
            count = _serialPort.Read(buffer, 0, count);
            AddRecivedData(buffer, count);
        }
        catch (Exception)
        {
            // The port was closed while the event was pending.
        }
    }

    public Task<bool> Open()
    {
        try
        {
            ClearRecivedData();
            if (!_serialPort.IsOpen)
            {
                // An already open port is left as is, so a second Open still returns true.
                _serialPort.Open();
            }
        }
        catch (Exception)
        {
            // Any failure to open is reported as false, not thrown.
            return Task.FromResult(false);
        }
        return Task.FromResult(true);
    }

    public void Close()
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
        ClearRecivedData();
    }

    public Task Send(byte[] data)
    {
        // Writes synchronously; a closed port makes Write throw to the caller.
        _serialPort.Write(data, 0, data.Length);
        return Task.CompletedTask;
    }

    public Task<LinkLevelRecivedData> Recieve(CancellationToken token)
    {
        return WaitRecivedFrame(Timeout, token);
    }
}
