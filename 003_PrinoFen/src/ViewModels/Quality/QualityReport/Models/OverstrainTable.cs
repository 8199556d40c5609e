/*
 * Counts and lists overstrain events from a voltage profile within a time range. The constructor
 * keeps the profile and range and at once builds a sparse count table, placing each in-range
 * overstrain event into a voltage band and a duration band. ToTable expands that table into a full
 * grid with zeros. ToEvents filters the stored profile again each time it is called and formats
 * one text row per event that has a duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models
{
    internal class OverstrainTable
    {
        /// <summary>
        /// Counts keyed by voltage band, then by duration band; a cell exists only if at least one
        /// event fell into it.
        /// </summary>
        private Dictionary<OverstarinValue, Dictionary<OverstrainPeriodValue, int>> Table { get; set; } = null!;

        /// <summary>
        /// Unfiltered journal kept for ToEvents.
        /// </summary>
        private List<VoltageProfileItem> _profile { get; }
        /// <summary>
        /// ToEvents reads StartTime and EndTime on every call, so changing them after construction
        /// alters the event list but not the Table already built.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        
        public string[][] ToEvents()
        {
            var profile = _profile.Where(
                    unit => unit.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.VoltageProfileEvent
                        .Overstrain &&
                        unit.Timestamp.ToSystemDateTime() >= StartTime &&
                        unit.Timestamp.ToSystemDateTime() <= EndTime)
                     .ToList();

            var i = 0;
            // The array is sized to the events that have a duration, since events without one
            // are skipped.
            var result = new string[profile.Count(p => p.DurationOfDipOvervoltage != null)][];
            foreach (var item in profile)
            {
                if (item.DurationOfDipOvervoltage != null)
                {
                    // Each row holds: sequence number, start time (timestamp minus the duration in
                    // milliseconds), end time (the timestamp), duration in seconds, depth or an
                    // empty string, and the voltage of any phase. For example, 2500 ms gives a
                    // start 2.5 s before the timestamp and a duration of 2.5.
                    result[i] = new string[]
                    {
                        (i+1).ToString(),
                        item.Timestamp.ToSystemDateTime().AddMilliseconds(-item.DurationOfDipOvervoltage.Value).ToString("G"),
                        item.Timestamp.ToSystemDateTime().ToString("G"),
                        (((double?)item.DurationOfDipOvervoltage)/1000).ToString(),
                        item.DepthOfDipOvervoltage?.ToString() ?? string.Empty,
                        item.VoltageOfAnyPhase.ToString()
                    };
                    // The index advances only for written rows, so numbering stays consecutive and
                    // every slot of the result is filled.
                    i++;
                }
            }

            return result;
        }
        /// <summary>
        /// Voltage bands matching the ranges in OverstarinValueDescription; ToTable emits rows in
        /// this declared order.
        /// </summary>
        private enum OverstarinValue
        {
            U110_120 = 1,
            U120_140 = 2,
            U140_160 = 3,
            U160_180 = 4,
        }
        /// <summary>
        /// Duration bands in seconds, as chosen by GetPeriodValue; their declared order is the
        /// column order of ToTable.
        /// </summary>
        private enum OverstrainPeriodValue
        {
            L0_2 = 1,
            L0_5 = 2,
            L1_0 = 3,
            L5_0 = 4,
            L20_0 = 5,
            L60_0 = 6,
        }

        /// <summary>
        /// Row labels for ToTable, which looks up every OverstarinValue member here, so each member
        /// needs an entry.
        /// </summary>
        private Dictionary<OverstarinValue, string> OverstarinValueDescription = new Dictionary<OverstarinValue, string>
        {
            {OverstarinValue.U110_120, "110 < u ≤ 120"},
            {OverstarinValue.U120_140, "120 < u ≤ 140"},
            {OverstarinValue.U140_160, "140 < u ≤ 160"},
            {OverstarinValue.U160_180, "160 < u ≤ 180"}
        };

        public OverstrainTable(List<VoltageProfileItem> journal, double baseVoltage, DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
            _profile = journal;
            Table = CreateTable(journal, baseVoltage, startTime, endTime);
        }
        /// <summary>
        /// Returns one row per voltage band, labelled by its description, with six counts in
        /// duration-band order. Missing cells become 0, so the grid is complete even for an empty
        /// journal.
        /// </summary>
        public Dictionary<string, int[]> ToTable()
        {
            var table = new Dictionary<string, int[]>();
            var unitValues = Enum.GetValues(typeof(OverstrainPeriodValue)).Cast<OverstrainPeriodValue>().ToArray();
            foreach (OverstarinValue overstarinValue in Enum.GetValues(typeof(OverstarinValue)))
            {
                var list = new List<int>();
                foreach (var value in unitValues)
                {
                    if (Table.ContainsKey(overstarinValue) && Table[overstarinValue].ContainsKey(value))
                        list.Add(Table[overstarinValue][value]);
                    else
                        list.Add(0);
                }
                table.Add(OverstarinValueDescription[overstarinValue], list.ToArray());
            }
            return table;
        }

        /// <summary>
        /// Counts in-range overstrain events that have both a duration and a depth. Events lacking
        /// either, or outside every band, are ignored, so the summary can count fewer events than
        /// ToEvents lists.
        /// </summary>
        private Dictionary<OverstarinValue, Dictionary<OverstrainPeriodValue, int>> CreateTable(List<VoltageProfileItem> journal, double baseVoltage, DateTime StartTime, DateTime EndTime)
        {
            var result = new Dictionary<OverstarinValue, Dictionary<OverstrainPeriodValue, int>>();
            foreach (var item in journal.Where(
                    unit => unit.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.VoltageProfileEvent
                        .Overstrain &&
                        unit.Timestamp.ToSystemDateTime() >= StartTime &&
                        unit.Timestamp.ToSystemDateTime() <= EndTime))
            {
                if (item.DurationOfDipOvervoltage != null && item.DepthOfDipOvervoltage != null)
                {
                    var overstarinValue = GetOverstrainValue(item.DepthOfDipOvervoltage.DoubleValue);
                    var periodValue = GetPeriodValue(item.DurationOfDipOvervoltage.Value / 1000d);
                    if (overstarinValue != null && periodValue != null)
                    {
                        if (!result.ContainsKey(overstarinValue.Value))
                            result[overstarinValue.Value] = new Dictionary<OverstrainPeriodValue, int>();
                        if (!result[overstarinValue.Value].ContainsKey(periodValue.Value))
                            result[overstarinValue.Value][periodValue.Value] = 0;
                        result[overstarinValue.Value][periodValue.Value] += 1;
                    }
                }
            }
            return result;
            
        }
        /// <summary>
        /// Adds 100 to the depth and picks the band whose lower bound is exclusive and upper bound
        /// inclusive; for example, depth 25 gives 125, which is U120_140. Results of 110 or less,
        /// or above 180, return null.
        /// </summary>
        private OverstarinValue? GetOverstrainValue(double depth)
        {
            var val = depth + 100;
            if (val > 110 && val <= 120)
                return OverstarinValue.U110_120;
            if (val > 120 && val <= 140)
                return OverstarinValue.U120_140;
            if (val > 140 && val <= 160)
                return OverstarinValue.U140_160;
            if (val > 160 && val <= 180)
                return OverstarinValue.U160_180;
            return null;
        }
        /// <summary>
        /// Takes seconds; for example, 350 ms from CreateTable becomes 0.35 and maps to L0_5.
        /// Periods of 0.01 s or less, or above 60 s, return null and are not counted.
        /// </summary>
        private OverstrainPeriodValue? GetPeriodValue(double period)
        {
            if (period > 0.01 && period <= 0.2)
                return OverstrainPeriodValue.L0_2;
            if (period > 0.2 && period <= 0.5)
                return OverstrainPeriodValue.L0_5;
            if (period > 0.5 && period <= 1)
                return OverstrainPeriodValue.L1_0;
            if (period > 1 && period <= 5)
                return OverstrainPeriodValue.L5_0;
            if (period > 5 && period <= 20)
                return OverstrainPeriodValue.L20_0;
            if (period > 20 && period <= 60)
                return OverstrainPeriodValue.L60_0;
            return null;
        }
    }
}
