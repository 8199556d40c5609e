/*
 * Gathers voltage, network-quality and on/off event lists for a report, keeping only items of the
 * expected subtype from each input list. It also builds a second voltage list whose phase voltages
 * are multiplied by a transformation factor.
 */
using System.Collections.Generic;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.Extensions;
using System.Linq;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace PrinoFen.Managers.Services.Quality;

public class QualityReportProfiles
{
    public List<VoltageProfileItem> Voltage { get; set; }
    public List<StemNetworkQualityProfileItem> Quality { get; set; }
    public List<StemOnOffProfileItem> Power { get; set; }
    public List<VoltageProfileItem> VoltageWithTC { get; set; }

    public QualityReportProfiles(List<BaseEventProfileItem> voltage, List<BaseEventProfileItem> quality,
        List<BaseEventProfileItem> power, ScalableValue voltageTransformation)
    {
        // Items of any other type are dropped without notice, and order is preserved. A null list
        // argument makes Where throw ArgumentNullException.
        Voltage = voltage.Where(voltageItem => voltageItem is VoltageProfileItem)
            .Select(voltageItem => (VoltageProfileItem)voltageItem).ToList();
        
        Quality = quality.Where(qualityItem => qualityItem is StemNetworkQualityProfileItem)
            .Select(qualityItem => (StemNetworkQualityProfileItem)qualityItem).ToList();
        
        Power = power.Where(onOffItem => onOffItem is StemOnOffProfileItem).Select(onOffItem => (StemOnOffProfileItem)onOffItem).ToList();

        // Builds new items rather than scaling Voltage in place, so Voltage keeps the raw
        // readings. Only the listed properties are copied.
        VoltageWithTC = Voltage.Select(unit => new VoltageProfileItem((SpodesObject)0x55)
        {
            DepthOfDipOvervoltage = unit.DepthOfDipOvervoltage, Description = unit.Description,
            DurationOfDipOvervoltage = unit.DurationOfDipOvervoltage, Event = unit.Event, EventCode = unit.EventCode,
            Timestamp = unit.Timestamp, VoltageOfAnyPhase = unit.VoltageOfAnyPhase, Worktime = unit.Worktime
        }).ToList();
        
        foreach (var volageTC in VoltageWithTC)
        {
            // Items with no phase voltage stay null; the others are multiplied using
            // ScalableValue's * operator.
            if (volageTC.VoltageOfAnyPhase is not null) volageTC.VoltageOfAnyPhase *= voltageTransformation;
        }
    }
}
