using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.DayZones;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

/// <summary>
/// Day zones: the high and low power zone thresholds (registers) and the zone calendar, an
/// activity calendar whose day profile actions mark where each zone starts; the action's script
/// selector is the zone number. Objects the meter lacks are skipped.
/// </summary>
public class StemDayZoneService : IDayZoneService
{
    /// <summary>
    /// The marks are the actions of the first active day profile.
    /// </summary>
    public async Task<DayZoneModel> Read(DlmsManager dlmsManager)
    {
        var result = new DayZoneModel();
        var highThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.HighPowerZoneThereshold);
        if (highThreshold != null)
        {
            if (!await highThreshold.Read(dlmsManager, result.HighPowerZoneThereshold))
                return null;
        }
        var lowThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LowPowerZoneThereshold);
        if (lowThreshold != null)
        {
            if (!await lowThreshold.Read(dlmsManager, result.LowPowerZoneThereshold))
                return null;
        }
        var calendar = dlmsManager.Objects.GetObject<DlmsActivityСalendar>(SpodesObject.DayZoneCalendar);
        if (calendar != null)
        {
            if (!(await calendar.UpdateValue(dlmsManager, calendar.DayProfileTableActive.Index)).IsOk)
                return null;
            result.DayZoneMarks = calendar.DayProfileTableActive.Value.FirstOrDefault()?.DaySchedules
                .Select(action => new DayZoneMarkModel { Zone = action.ScriptSelector, StartTime = action.StartTime })
                .ToArray() ?? Array.Empty<DayZoneMarkModel>();
        }
        return result;
    }

    /// <summary>
    /// The marks replace the actions of every day profile, which keep their day ids and the script
    /// of their first action. The active season and week tables are copied into the passive
    /// calendar with the new day profiles, and the passive calendar is then activated.
    /// </summary>
    public async Task<bool> Write(DayZoneModel model, DlmsManager dlmsManager)
    {
        var highThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.HighPowerZoneThereshold);
        if (highThreshold != null)
        {
            if (!await highThreshold.WriteIfAvailable(dlmsManager, model.HighPowerZoneThereshold))
                return false;
        }
        var lowThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LowPowerZoneThereshold);
        if (lowThreshold != null)
        {
            if (!await lowThreshold.WriteIfAvailable(dlmsManager, model.LowPowerZoneThereshold))
                return false;
        }
        var calendar = dlmsManager.Objects.GetObject<DlmsActivityСalendar>(SpodesObject.DayZoneCalendar);
        if (calendar == null)
            return true;

        if (!(await calendar.UpdateValues(dlmsManager, [calendar.SeasonProfileTableActive.Index, calendar.WeekProfileTableActive.Index, calendar.DayProfileTableActive.Index])).IsOk)
            return false;

        var days = calendar.DayProfileTableActive.Value;
        // Without an existing day profile and action there is no day id or script for the marks.
        if (days.Length == 0 || days.Any(day => day.DaySchedules.Length == 0))
            return false;

        calendar.DayProfileTablePassive.Value = days
            .Select(day => new DayProfile(day.DayId, model.DayZoneMarks
                .Select(mark => new DayProfileAction(mark.StartTime, day.DaySchedules[0].ScriptLogicalName, mark.Zone))
                .ToArray()))
            .ToArray();
        calendar.WeekProfileTablePassive.Value = calendar.WeekProfileTableActive.Value;
        calendar.SeasonProfileTablePassive.Value = calendar.SeasonProfileTableActive.Value;
        if (!(await calendar.WriteValues(dlmsManager, [calendar.DayProfileTablePassive.Index, calendar.WeekProfileTablePassive.Index, calendar.SeasonProfileTablePassive.Index])).IsOk)
            return false;

        return (await calendar.Execute(dlmsManager, calendar.ActivePassiveCalendar)).IsOk;
    }
}
