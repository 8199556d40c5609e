namespace Dlms.Client.Types.Date;

/// <summary>
/// Clock status byte of a date-time.
/// </summary>
[Flags]
public enum ClockStatus : byte
{
    Ok = 0,
    InvalidValue = 0x01,
    DoubtfulValue = 0x02,
    DifferentClockBase = 0x04,
    InvalidClockStatus = 0x08,
    DaylightSavingActive = 0x80,
}
