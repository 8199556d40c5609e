namespace PrinoFen.ViewModels.Configuration.DayZones;

/// <summary>
/// Load zone of a part of the day.
/// </summary>
public enum ZoneType
{
    High,
    Low
}
