namespace Dlms.Client.Types.Date;

/// <summary>
/// Special month and day values: 0xFE/0xFD in the month mark DST begin/end, 0xFE/0xFD in the day
/// mark the last and the second last day of the month.
/// </summary>
[Flags]
public enum DateTimeExtra
{
    None = 0,
    DstBegin = 0x1,
    DstEnd = 0x2,
    LastDay = 0x4,
    LastDayOfMonthSpecified = LastDay,
    LastDay2 = 0x8,
    Next2DayOfMonth = LastDay2,
}
