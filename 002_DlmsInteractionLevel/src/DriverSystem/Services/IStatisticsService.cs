/*
 * Reads statistics as dictionaries keyed by SpodesObject: counters, durations and last dates as
 * strings, and durations again as seconds in uint.
 */
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IStatisticsService
{
    Task<Dictionary<SpodesObject, string>> ReadCounters(DlmsManager dlmsManager);

    Task<Dictionary<SpodesObject, string>> ReadDurations(DlmsManager dlmsManager);

    Task<Dictionary<SpodesObject, string>> ReadLastDates(DlmsManager dlmsManager);

    Task<Dictionary<SpodesObject, uint>> ReadDurationsInSeconds(DlmsManager dlmsManager);
}
