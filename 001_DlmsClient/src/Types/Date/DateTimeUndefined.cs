namespace Dlms.Client.Types.Date;

/// <summary>
/// Fields of a date or time that are not specified; each is written as 0xFF (0xFFFF for the
/// year, 0x8000 for the deviation).
/// </summary>
[Flags]
public enum DateTimeUndefined
{
    None = 0,
    Year = 0x1,
    YearUnspecified = Year,
    Month = 0x2,
    MonthUnspecified = Month,
    Day = 0x4,
    DayOfMonth = Day,
    DayUnspecified = Day,
    DayOfWeek = 0x8,
    DayofweekUnspecified = DayOfWeek,
    Hour = 0x10,
    Minute = 0x20,
    Second = 0x40,
    Ms = 0x80,
    Deviation = 0x100,
    Status = 0x200,

    /// <summary>
    /// Every field a monthly schedule leaves open. Day of month and the time of day are not
    /// included: they stay free for a fixed day or for the DST and last-day markers of
    /// <see cref="DateTimeExtra"/>, and the entry still runs once at the given time.
    /// </summary>
    All = Year | Month | DayOfWeek | Ms | Deviation | Status,
}
