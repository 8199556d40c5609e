/*
 * Supplies the live serial port names and the fixed list of ten baud rates shown by the serial
 * settings models.
 */
using System.IO.Ports;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings;

public class SerialPortHelper
{
    public static string[] GetSerialPorts()
    {
        return SerialPort.GetPortNames();
    }
    public static int[] GetBaudRates()
    {
        return new[] { 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
    }
}
