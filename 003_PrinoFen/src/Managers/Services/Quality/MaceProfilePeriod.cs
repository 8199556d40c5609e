namespace PrinoFen.Managers.Services.Quality;

/// <summary>
/// Length of a power-quality window: one day or seven days.
/// </summary>
public enum MaceProfilePeriod
{
    Day,
    Week
}
