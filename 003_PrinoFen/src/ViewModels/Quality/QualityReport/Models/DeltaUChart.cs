/*
 * Builds a time-ordered series of chart points for voltage deviation within a window: 0 at the
 * window edges and at each power-off, 10 at each deviation start and 0 at each return. Points are
 * gathered unsorted, then clipped to the window and sorted by time.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;
using PrinoFen.ViewModels.Quality.QualityReport;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models
{
    public class DeltaUChart
    {
        public DeltaUChart(List<StemNetworkQualityProfileItem> qualityJournal, List<StemOnOffProfileItem> onOffJournal,
                                DateTime startTime, DateTime endTime)
        {
            // Seeding a 0 point at startTime makes the series begin at the window start even when
            // there are no events.
            List<DateModel> result = new()
            {
                new DateModel(startTime, 0),
            };


            // PowerOn records pass this filter but add no point below.
            var onOffRecords = onOffJournal.Where(g => g.Event == OnOffProfileEvent.PowerOn || g.Event == OnOffProfileEvent.PowerOff);
            var qualityRecords = qualityJournal.Where(unit => unit.Timestamp.ToSystemDateTime() >= startTime &&
                                            unit.Timestamp.ToSystemDateTime() <= endTime);

            foreach (var onOffItem in onOffRecords.ToArray())
            {
                if (onOffItem.Event == OnOffProfileEvent.PowerOff)
                {
                    result.Add(new DateModel(onOffItem.Timestamp.ToSystemDateTime(), 0));
                }
            }

            foreach (var item in qualityRecords.Where(unit => unit.Event == StemNetworkQualityProfileEvent.VoltageDeviationStart ||
                                            unit.Event == StemNetworkQualityProfileEvent.VoltageDeviationReturn))
            {
                // Deviation starts from the quality journal plot at 10 and returns at 0.
                result.Add(new DateModel(item.Timestamp.ToSystemDateTime(),
                                            item.Event == StemNetworkQualityProfileEvent.VoltageDeviationReturn ? 0 : 10));
            }

            result.Add(new DateModel(endTime, 0));

            // OrderBy is stable, so points with equal times keep insertion order; a deviation
            // start at exactly startTime sorts after the seed 0 point. Power-off times outside the
            // window are dropped here.
            result = result.Where(unit => unit.Time >= startTime && unit.Time <= endTime).OrderBy(val => val.Time).ToList();
            Models = result;
        }

        public List<DateModel> Models { get;  }
    }
}
