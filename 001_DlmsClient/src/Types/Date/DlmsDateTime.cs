/*
 * Holds a date-time in its 12-byte wire form and converts it to and from bytes, a system DateTime
 * and separate date and time parts. The byte constructor and GetBytes mirror each other. A field's
 * reserved byte value sets, or is produced from, a flag in Undefined, and month and day values 254
 * and 253 map to Extra flags. For such fields the parser stores a placeholder (year 4, month 1,
 * day 1, zero for the time parts) and keeps the meaning in the flags.
 */
using Dlms.Client.DlmsCommands;
using Dlms.Client.Extensions;

namespace Dlms.Client.Types.Date;

public class DlmsDateTime
{
    public ushort Year { get; set; }

    public byte Month { get; set; }

    public byte Day { get; set; }

    public byte DayOfWeek { get; set; }

    public byte Hour { get; set; }

    public byte Minute { get; set; }

    public byte Second { get; set; }

    public byte Hundredths { get; set; }

    /// <summary>
    /// Signed 16-bit value; short.MinValue is its undefined marker on the wire.
    /// </summary>
    public short Deviation { get; set; }

    public DateTimeUndefined Undefined { get; set; }

    public DateTimeExtra Extra { get; set; }

    public ClockStatus Status { get; set; }

    public DlmsDateTime(DlmsDate dateTime)
    {
        Year = dateTime.Year;
        Month = dateTime.Month;
        Day = dateTime.Day;
        DayOfWeek = dateTime.DayOfWeek;
        // Only a date is given, so hundredths are flagged undefined, while hour, minute, second
        // and deviation stay zero and are written as zeros.
        Undefined = dateTime.Undefined | DateTimeUndefined.Ms;
        Extra = dateTime.Extra;
    }

    public DlmsDateTime(DlmsDate dateTime, DlmsTime dlmsTime)
    {
        Year = dateTime.Year;
        Month = dateTime.Month;
        Day = dateTime.Day;
        DayOfWeek = dateTime.DayOfWeek;
        Hour = dlmsTime.Hour;
        Minute = dlmsTime.Minute;
        Second = dlmsTime.Second;
        Hundredths = dlmsTime.Hundredths;
        // Undefined flags from both parts are combined with OR; Extra comes from the date only.
        Undefined = dateTime.Undefined | dlmsTime.Undefined;
        Extra = dateTime.Extra;
    }

    public DlmsDateTime()
    {
    }

    public DlmsDateTime(DateTime dateTime)
    {
        Year = (ushort)dateTime.Year;
        Month = (byte)dateTime.Month;
        Day = (byte)dateTime.Day;
        DayOfWeek = (byte)dateTime.DayOfWeek;
        Hour = (byte)dateTime.Hour;
        Minute = (byte)dateTime.Minute;
        Second = (byte)dateTime.Second;
        // Truncates rather than rounds: 987 ms gives 98.
        Hundredths = (byte)(dateTime.Millisecond / 10);
        if (dateTime.IsDaylightSavingTime())
        {
            // The status bit follows DateTime.IsDaylightSavingTime for this value.
            Status |= ClockStatus.DaylightSavingActive;
        }

        // Neither value is flagged in Undefined, but GetBytes writes both as they are. These are
        // the same values the byte parser reads back as undefined.
        Deviation = short.MinValue;
        DayOfWeek = 255;
    }

    /// <summary>
    /// Reads the layout in order: year (2 bytes), month, day, day of week, hour, minute, second,
    /// hundredths, deviation (2 bytes), status.
    /// </summary>
    public DlmsDateTime(byte[] arr)
    {
        var list = arr.ToList();
        var popUInt = list.PopUInt16();
        // Year 0xFFFF means undefined; Year gets the placeholder 4, and only the flag keeps the
        // meaning.
        if (popUInt == ushort.MaxValue)
        {
            Undefined |= DateTimeUndefined.Year;
            Year = 4;
        }
        else
        {
            Year = popUInt;
        }

        var b = list.Pop();
        // Month 255 means undefined, 254 sets DstBegin and 253 sets DstEnd, and all three store
        // Month 1. Example: byte 254 sets DstBegin, and GetBytes writes 254 back because it checks
        // Extra before Month.
        if (b == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Month;
            Month = 1;
        }
        else if (b == 254)
        {
            Extra |= DateTimeExtra.DstBegin;
            Month = 1;
        }
        else if (b == 253)
        {
            Extra |= DateTimeExtra.DstEnd;
            Month = 1;
        }
        else
        {
            Month = b;
        }

        var b2 = list.Pop();
        // Day uses the same reserved codes as month, mapped to LastDay (254) and LastDay2 (253).
        if (b2 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Day;
            Day = 1;
        }
        else if (b2 == 254)
        {
            Extra |= DateTimeExtra.LastDay;
            Day = 1;
        }
        else if (b2 == 253)
        {
            Extra |= DateTimeExtra.LastDay2;
            Day = 1;
        }
        else
        {
            Day = b2;
        }

        var b3 = list.Pop();
        if (b3 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.DayOfWeek;
            DayOfWeek = 1;
        }
        else
        {
            DayOfWeek = b3;
        }

        var b4 = list.Pop();
        if (b4 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Hour;
            Hour = 0;
        }
        else
        {
            Hour = b4;
        }

        var b5 = list.Pop();
        if (b5 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Minute;
            Minute = 0;
        }
        else
        {
            Minute = b5;
        }

        var b6 = list.Pop();
        if (b6 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Second;
            Second = 0;
        }
        else
        {
            Second = b6;
        }

        var b7 = list.Pop();
        if (b7 == byte.MaxValue)
        {
            Undefined |= DateTimeUndefined.Ms;
            Hundredths = 0;
        }
        else
        {
            Hundredths = b7;
        }

        var popInt = list.PopInt16();
        // Zero stands in for an undefined deviation; the flag tells it apart from a real zero
        // offset.
        if (popInt == short.MinValue)
        {
            Undefined |= DateTimeUndefined.Deviation;
            Deviation = 0;
        }
        else
        {
            Deviation = popInt;
        }

        // The status byte is cast directly. A 255 here does not set the Status undefined flag, so
        // GetBytes writes 255 back from the cast value.
        Status = (ClockStatus)list.Pop();
    }

    public override string ToString()
    {
        return ToSystemDateTime().ToString();
    }

    /// <summary>
    /// Each flagged field is written as its reserved value, otherwise as the stored value. For
    /// month and day, Undefined wins over Extra, DstBegin over DstEnd and LastDay over LastDay2
    /// when several flags are set.
    /// </summary>
    public List<byte> GetBytes()
    {
        var list = new List<byte>(12);
        list.AddUint16ValueWithoutSize((!Undefined.HasFlag(DateTimeUndefined.Year)) ? Year : ushort.MaxValue);
        if (Undefined.HasFlag(DateTimeUndefined.Month))
        {
            list.Add(255);
        }
        else if (Extra.HasFlag(DateTimeExtra.DstBegin))
        {
            list.Add(254);
        }
        else if (Extra.HasFlag(DateTimeExtra.DstEnd))
        {
            list.Add(253);
        }
        else
        {
            list.Add(Month);
        }

        if (Undefined.HasFlag(DateTimeUndefined.Day))
        {
            list.Add(255);
        }
        else if (Extra.HasFlag(DateTimeExtra.LastDay))
        {
            list.Add(254);
        }
        else if (Extra.HasFlag(DateTimeExtra.LastDay2))
        {
            list.Add(253);
        }
        else
        {
            list.Add(Day);
        }

        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.DayOfWeek)) ? DayOfWeek : 255));
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Hour)) ? Hour : 255));
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Minute)) ? Minute : 255));
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Second)) ? Second : 255));
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Ms)) ? Hundredths : 255));
        list.AddInt16ValueWithoutSize((!Undefined.HasFlag(DateTimeUndefined.Deviation)) ? Deviation : short.MinValue);
        list.Add((byte)((!Undefined.HasFlag(DateTimeUndefined.Status)) ? ((int)Status) : 255));
        return list;
    }

    /// <summary>
    /// Uses year through second only; hundredths, deviation and status are dropped, and undefined
    /// fields contribute their placeholders.
    /// </summary>
    public DateTime ToSystemDateTime()
    {
        return new DateTime(Year, Month, Day, Hour, Minute, Second);
    }
}
