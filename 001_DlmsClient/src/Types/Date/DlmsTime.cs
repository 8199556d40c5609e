/*
 * Holds a time of day as hour, minute, second and hundredths, and converts it to and from its
 * 4-byte wire form, a DlmsDateTime and a TimeSpan. A 255 byte in any position marks that field
 * undefined. The field is then stored as zero with a flag in Undefined, and GetBytes writes 255
 * back for each flagged field.
 */
using Dlms.Client.Extensions;

namespace Dlms.Client.Types.Date;

public class DlmsTime
{
    public byte Hour { get; set; }

    public byte Minute { get; set; }

    public byte Second { get; set; }

    public byte Hundredths { get; set; }

    public DateTimeUndefined Undefined { get; set; }

    public DlmsTime(byte[] arr)
    {
        var list = arr.ToList();
        var b = list.Pop();
        if (b == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Hour;
            Hour = 0;
        }
        else
        {
            Hour = b;
        }

        var b2 = list.Pop();
        if (b2 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Minute;
            Minute = 0;
        }
        else
        {
            Minute = b2;
        }

        var b3 = list.Pop();
        if (b3 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Second;
            Second = 0;
        }
        else
        {
            Second = b3;
        }

        var b4 = list.Pop();
        if (b4 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Ms;
            Hundredths = 0;
        }
        else
        {
            Hundredths = b4;
        }
    }

    /// <summary>
    /// Sets no Undefined flags, so GetBytes writes every field as given.
    /// </summary>
    public DlmsTime(byte hour, byte minute, byte second, byte hundredths)
    {
        Hour = hour;
        Minute = minute;
        Second = second;
        Hundredths = hundredths;
    }

    public DlmsTime()
    {
    }

    /// <summary>
    /// Copies all Undefined flags, including the date ones. GetBytes looks only at the hour,
    /// minute, second and Ms flags, so the extra bits do not change the output.
    /// </summary>
    public DlmsTime(DlmsDateTime rawValue)
    {
        Hour = rawValue.Hour;
        Minute = rawValue.Minute;
        Second = rawValue.Second;
        Hundredths = rawValue.Hundredths;
        Undefined = rawValue.Undefined;
    }

    /// <summary>
    /// Uses only the hour component of the span, so whole days are dropped: 1 day 2 h 5 min gives
    /// 02:05. Undefined is left empty.
    /// </summary>
    public DlmsTime(TimeSpan rawValue)
    {
        Hour = (byte)rawValue.Hours;
        Minute = (byte)rawValue.Minutes;
        Second = (byte)rawValue.Seconds;
        Hundredths = (byte)(rawValue.Milliseconds / 10);
    }

    public override string ToString()
    {
        return ToSystemDateTime().ToString();
    }

    public List<byte> GetBytes()
    {
        var list = new List<byte>(4);
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Hour)) ? Hour : 255));
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Minute)) ? Minute : 255));
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Second)) ? Second : 255));
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Ms)) ? Hundredths : 255));
        return list;
    }

    /// <summary>
    /// Drops hundredths: 10:15:30 with 45 hundredths becomes a TimeSpan of 10:15:30.
    /// </summary>
    public TimeSpan ToSystemDateTime()
    {
        return new TimeSpan(Hour, Minute, Second);
    }
}
