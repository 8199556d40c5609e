namespace PrinoFen.ViewModels.Configuration.Time;

/// <summary>
/// What a clock write sets: the time, the time zone, or both.
/// </summary>
public enum SetClockModes
{
    Time,
    TimeAndTimezone,
    Timezone
}
