/*
 * Models a day's zone schedule: two scalable power thresholds held as meter values, plus zone
 * marks that each pair a zone number with a start time.
 */
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.DayZones;

public class DayZoneMarkModel
{
    public ushort Zone { get; set; }
    public DlmsTime StartTime { get; set; }
}

public class DayZoneModel
{
    public MeterValue<ScalableValue> HighPowerZoneThereshold { get; set; } = new();
    public MeterValue<ScalableValue> LowPowerZoneThereshold { get; set; } = new();
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    public DayZoneMarkModel[] DayZoneMarks { get; set; } = Array.Empty<DayZoneMarkModel>();
}
