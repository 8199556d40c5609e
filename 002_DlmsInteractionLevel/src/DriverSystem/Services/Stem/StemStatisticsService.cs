/*
 * Reads three fixed groups of meter statistics: event counters, event durations and dates of last
 * events. Each method walks its group's static array in order, looks up each object and leaves out
 * any the lookup returns null for. It refreshes the rest one by one with UpdateValue and collects
 * them in a dictionary keyed by the object identifier. The first refresh that fails discards
 * everything gathered and returns null.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemStatisticsService : IStatisticsService
{
    /// <summary>
    /// The counters are read as uint data objects and reported as their value strings.
    /// </summary>
    static SpodesObject[] _counters = {
            SpodesObject.MagneticFieldCounter, SpodesObject.MeterOpeningsCounter, SpodesObject.CoverOpeningsCounter, SpodesObject.ConfigurationCounter,
            SpodesObject.VoltageControlCounter, SpodesObject.VoltageOutCounter, SpodesObject.VoltageOut20PercentCounter, SpodesObject.EnergyResetCounter
    };
    /// <summary>
    /// The durations are also uint data objects, and both duration readers treat their values as
    /// whole seconds.
    /// </summary>
    static readonly SpodesObject[] _durations = { SpodesObject.MeterOpenDuration, SpodesObject.CoverOpeningsDuration, SpodesObject.MeterFullOpenDuration, SpodesObject.FullCoverOpeningsDuration,
            SpodesObject.LastMagneticDuration, SpodesObject.FullMagneticDuration, SpodesObject.LastVoltageOutDuration, SpodesObject.VoltageOutTotalDuration, SpodesObject.VoltageOut20TotalDuration, SpodesObject.VoltageOut20LastDuration
    };
    /// <summary>
    /// The dates are read as DlmsDateTime data objects and reported as their value strings.
    /// </summary>
    static readonly SpodesObject[] _lastDates = {
            SpodesObject.ConfigurationDate, SpodesObject.CalibrationDate, SpodesObject.LastCalendarActivationDate, SpodesObject.TimeSetDate,
            SpodesObject.BodyOpenDate, SpodesObject.MagnecticDate, SpodesObject.CoverOpenDate, SpodesObject.SoftwareUpdateDate,
             SpodesObject.LastVoltageOutDate, SpodesObject.LastVoltageOut20PercentDate, SpodesObject.LastEnergyResetDate
        };

    public async Task<Dictionary<SpodesObject, string>?> ReadCounters(DlmsManager dlmsManager)
    {
        var result = new Dictionary<SpodesObject, string>();
        // An empty dictionary means that no counter object exists, while null means that a refresh
        // failed.
        foreach (var counter in _counters)
        {
            var counterObj = dlmsManager.Objects.GetObject<DlmsData<uint>>(counter);
            if (counterObj != null)
            {
                if (!await counterObj.UpdateValue(dlmsManager))
                    return null;
                result[counter] = counterObj.GetValueString();
            }
        }
        return result;
    }

    public async Task<Dictionary<SpodesObject, string>?> ReadDurations(DlmsManager dlmsManager)
    {
        var result = new Dictionary<SpodesObject, string>();
        foreach (var counter in _durations)
        {
            var counterObj = dlmsManager.Objects.GetObject<DlmsData<uint>>(counter);
            if (counterObj != null)
            {
                if (!await counterObj.UpdateValue(dlmsManager))
                    return null;
                // The seconds are formatted through TimeSpan, so 3661 gives "01:01:01" and 90061
                // gives "1.01:01:01".
                result[counter] = TimeSpan.FromSeconds(counterObj.Value.Value).ToString();
            }
        }
        return result;
    }
    /// <summary>
    /// This follows the same walk as ReadDurations but returns the raw seconds, so the values stay
    /// numeric instead of becoming display text.
    /// </summary>
    public async Task<Dictionary<SpodesObject, uint>?> ReadDurationsInSeconds(DlmsManager dlmsManager)
    {
        var result = new Dictionary<SpodesObject, uint>();
        foreach (var counter in _durations)
        {
            var counterObj = dlmsManager.Objects.GetObject<DlmsData<uint>>(counter);
            if (counterObj != null)
            {
                if (!await counterObj.UpdateValue(dlmsManager))
                    return null;
                result[counter] = counterObj.Value.Value;
            }
        }
        return result;
    }
    /// <summary>
    /// An empty dictionary means that none of the date objects exist; null means that a refresh
    /// failed part way through.
    /// </summary>
    public async Task<Dictionary<SpodesObject, string>?> ReadLastDates(DlmsManager dlmsManager)
    {
        var result = new Dictionary<SpodesObject, string>();
        foreach (var counter in _lastDates)
        {
            var counterObj = dlmsManager.Objects.GetObject<DlmsData<DlmsDateTime>>(counter);
            if (counterObj != null)
            {
                if (!await counterObj.UpdateValue(dlmsManager))
                    return null;
                result[counter] = counterObj.GetValueString();
            }
        }
        return result;
    }
}
