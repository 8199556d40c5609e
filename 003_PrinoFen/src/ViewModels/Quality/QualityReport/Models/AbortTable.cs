using System;
using System.Collections.Generic;
using System.Linq;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models;

/// <summary>
/// Voltage interruptions of the period. Like dips, each record is stamped at the end of the
/// interruption and carries its duration in milliseconds.
/// </summary>
internal class AbortTable
{
    /// <summary>
    /// Duration bands in seconds; each band includes its upper bound.
    /// </summary>
    private enum AbortPeriodValue
    {
        L1 = 1,
        L180 = 2,
        Over180 = 3,
    }

    private static readonly Dictionary<AbortPeriodValue, string> AbortPeriodDescription = new()
    {
        { AbortPeriodValue.L1, "Δt ≤ 1" },
        { AbortPeriodValue.L180, "1 < Δt ≤ 180" },
        { AbortPeriodValue.Over180, "Δt > 180" },
    };

    private readonly List<VoltageProfileItem> _aborts;

    public AbortTable(List<VoltageProfileItem> voltage, DateTime start, DateTime end)
    {
        _aborts = voltage.Where(unit => unit.Event == VoltageProfileEvent.VoltageAbortStart &&
                                        unit.DurationOfDipOvervoltage.HasValue &&
                                        unit.Timestamp.ToSystemDateTime() >= start &&
                                        unit.Timestamp.ToSystemDateTime() <= end)
                         .ToList();
    }

    /// <summary>
    /// One row per duration band, always all bands: the number of interruptions and their total
    /// duration in seconds.
    /// </summary>
    public Dictionary<string, double[]> ToTable()
    {
        var table = new Dictionary<string, double[]>();
        foreach (AbortPeriodValue period in Enum.GetValues(typeof(AbortPeriodValue)))
        {
            var durations = _aborts.Select(unit => unit.DurationOfDipOvervoltage!.Value / 1000d)
                                   .Where(duration => GetPeriodValue(duration) == period)
                                   .ToList();
            table.Add(AbortPeriodDescription[period], new double[] { durations.Count, durations.Sum() });
        }
        return table;
    }

    /// <summary>
    /// One row per interruption, in the columns of the dip and overvoltage lists: number, start,
    /// end, duration in seconds, depth and voltage.
    /// </summary>
    public string[][] ToEvents()
        => _aborts.Select((item, i) => new string[]
        {
            (i + 1).ToString(),
            item.Timestamp.ToSystemDateTime().AddMilliseconds(-(double)item.DurationOfDipOvervoltage!.Value).ToString("G"),
            item.Timestamp.ToSystemDateTime().ToString("G"),
            (item.DurationOfDipOvervoltage.Value / 1000d).ToString(),
            item.DepthOfDipOvervoltage?.ToString() ?? string.Empty,
            item.VoltageOfAnyPhase?.ToString() ?? string.Empty,
        }).ToArray();

    private static AbortPeriodValue GetPeriodValue(double period) => period switch
    {
        <= 1 => AbortPeriodValue.L1,
        <= 180 => AbortPeriodValue.L180,
        _ => AbortPeriodValue.Over180,
    };
}
