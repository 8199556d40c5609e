/*
 * Sorts the voltage dips in a time window into counts by residual-voltage band and duration band,
 * and also lists each dip as a row of text. The constructor keeps the journal and the window, then
 * builds Table once through CreateTable. CreateTable uses GetDipValue and GetPeriodValue to place
 * each dip in a cell. ToTable flattens Table into one row per depth band with one count per
 * duration band. ToEvents filters the stored journal again, using the current StartTime and
 * EndTime.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models
{
    class DipTable
    {
        public enum DipValue
        {
            U90_85 = 1, U85_70 = 2, U70_40 = 3, U40_10 = 4, U10_0 = 5
        }
        public enum DipPeriodValue
        {
            L0_2 = 1, L0_5 = 2, L1_0 = 3, L5_0 = 4, L20_0 = 5, L60_0 = 6
        }

        /// <summary>
        /// Only cells that received at least one dip are present, so a missing key means a count of
        /// zero.
        /// </summary>
        public Dictionary<DipValue, Dictionary<DipPeriodValue, int>> Table { get; set; }
        private Dictionary<DipValue, string> DipValueDescription = new()
        {
            { DipValue.U90_85, "90 > u ≥ 85" },
            { DipValue.U85_70, "85 > u ≥ 70" },
            { DipValue.U70_40, "70 > u ≥ 40" },
            { DipValue.U40_10, "40 > u ≥ 10" },
            { DipValue.U10_0, "10 > u ≥ 0" },
        };
        private List<VoltageProfileItem> _profile { get; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public DipTable(List<VoltageProfileItem> journal, double baseVoltage, DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
            _profile = journal;
            Table = CreateTable(journal, baseVoltage, startTime, endTime);
        }

        public Dictionary<string, int[]> ToTable()
        {
            var tableResult = new Dictionary<string, int[]>();
            // Periods are taken in declared order, so index 0 of each row is L0_2 and index 5 is
            // L60_0, giving six counts per row.
            var periods = Enum.GetValues(typeof(DipPeriodValue)).Cast<DipPeriodValue>();
            // A row is produced for every DipValue, even one with no dips, so the result always
            // has five rows.
            foreach (DipValue dipValue in Enum.GetValues(typeof(DipValue)))
            {
                var listPeriods = new List<int>();
                foreach (var period in periods)
                {
                    if (Table.ContainsKey(dipValue) == true && Table[dipValue].ContainsKey(period))
                    {
                        listPeriods.Add(Table[dipValue][period]);
                    }
                    else
                    {
                        listPeriods.Add(0);
                    }
                }
                // The row key is the band's description, so every DipValue needs an entry in
                // DipValueDescription or this lookup throws.
                tableResult.Add(DipValueDescription[dipValue], listPeriods.ToArray());
            }
            return tableResult;
        }
        public string[][] ToEvents()
        {
            // StartTime and EndTime are settable, so changing them after construction changes
            // these rows but not Table, which was built from the constructor's window.
            var result = _profile.Where(unit => unit.Event == VoltageProfileEvent.Dip && unit.Timestamp.ToSystemDateTime() >= StartTime && unit.Timestamp.ToSystemDateTime() <= EndTime).ToList();
            int j = 0;
            // The array is sized to the dips that have a duration, since dips without one are
            // skipped.
            string[][] strings = new string[result.Count(item => item.DurationOfDipOvervoltage is not null)][];
            foreach (var item in result)
            {
                if (item.DurationOfDipOvervoltage is not null)
                {
                    // Columns are the sequence number from 1, start time (timestamp minus
                    // duration), end timestamp, duration in seconds, depth or empty text, and
                    // VoltageOfAnyPhase. Both times use the current culture's "G" format.
                    strings[j] = new string[]
                    {
                     (j+1).ToString(),
                     item.Timestamp.ToSystemDateTime().AddMilliseconds(-(double)item.DurationOfDipOvervoltage).ToString("G"),
                     item.Timestamp.ToSystemDateTime().ToString("G"),
                     (item.DurationOfDipOvervoltage / 1000d).ToString(),
                     item.DepthOfDipOvervoltage?.ToString() ?? string.Empty,
                     item.VoltageOfAnyPhase.ToString(),
                    };
                    // j counts only the dips that have a duration, so sequence numbers have no
                    // gaps and j never passes the array size.
                    j++;
                }
            }
            return strings;
        }

        private Dictionary<DipValue, Dictionary<DipPeriodValue, int>> CreateTable(List<VoltageProfileItem> journal, double baseVoltage, DateTime StartTime, DateTime EndTime)
        {
            Dictionary<DipValue, Dictionary<DipPeriodValue, int>> result = new();
            // Both window bounds are inclusive.
            foreach (var unit in journal.Where(unit => unit.Event == VoltageProfileEvent.Dip && unit.Timestamp.ToSystemDateTime() >= StartTime && unit.Timestamp.ToSystemDateTime() <= EndTime).ToList())
            {
                // A dip needs both duration and depth to be counted here, although ToEvents lists
                // dips that have a duration but no depth.
                if (unit.DurationOfDipOvervoltage .HasValue && unit.DepthOfDipOvervoltage is not null)
                {
                    var dipValue = GetDipValue(unit.DepthOfDipOvervoltage.DoubleValue);
                    // Duration is converted from milliseconds to seconds. Example: 350 ms becomes
                    // 0.35, which falls in L0_5.
                    var periodValue = GetPeriodValue((unit.DurationOfDipOvervoltage.Value) / 1000d);
                    // A dip whose depth or duration falls outside every band is left out of the
                    // table.
                    if (dipValue.HasValue && periodValue.HasValue)
                    {
                        if (!result.ContainsKey(dipValue.Value))
                        {
                            result[dipValue.Value] = new Dictionary<DipPeriodValue, int>();
                        }
                        if (!result[dipValue.Value].ContainsKey(periodValue.Value))
                        {
                            result[dipValue.Value][periodValue.Value] = 0;
                        }
                        result[dipValue.Value][periodValue.Value] += 1;
                    }
                }
            }
            return result;
        }
        private DipValue? GetDipValue(double depthInPercent)
        {
            // Depth is turned into residual voltage in percent. Example: depth 25 gives 75, which
            // is U85_70. Depth 5 gives 95 and a depth above 100 gives a negative value, and both
            // return null.
            var percent = 100 - depthInPercent;
            return percent switch
            {
                double n when (n is >= 85 and < 90) => DipValue.U90_85,
                double n when (n is >= 70 and < 85) => DipValue.U85_70,
                double n when (n is >= 40 and < 70) => DipValue.U70_40,
                double n when (n is >= 10 and < 40) => DipValue.U40_10,
                double n when (n is >= 0 and < 10) => DipValue.U10_0,
                _ => null,
            };
        }
        private DipPeriodValue? GetPeriodValue(double period)
        {
            // Each band excludes its lower bound and includes its upper one, so exactly 0.2 s is
            // L0_2. A duration of 0.01 s or less, or above 60 s, returns null.
            return period switch
            {
                double n when (n is > 0.01 and <= 0.2) => DipPeriodValue.L0_2,
                double n when (n is > 0.2 and <= 0.5) => DipPeriodValue.L0_5,
                double n when (n is > 0.5 and <= 1) => DipPeriodValue.L1_0,
                double n when (n is > 1 and <= 5) => DipPeriodValue.L5_0,
                double n when (n is > 5 and <= 20) => DipPeriodValue.L20_0,
                double n when (n is > 20 and <= 60) => DipPeriodValue.L60_0,
                _ => null,
            };
        }
    }
}
