/*
 * Baud rates stored as byte indexes 0 to 9, not as rates: Baudrate9600 is 5.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public enum BaudRate : byte
{
    Baudrate300,
    Baudrate600,
    Baudrate1200,
    Baudrate2400,
    Baudrate4800,
    Baudrate9600,
    Baudrate19200,
    Baudrate38400,
    Baudrate57600,
    Baudrate115200
}
