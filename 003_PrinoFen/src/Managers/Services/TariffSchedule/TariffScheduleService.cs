/*
 * Reads and writes a meter's tariff schedule through three DLMS objects, each fetched from the
 * manager's object collection by a SpodesObject identifier. The three objects are the activity
 * calendar, the special-days table and the last calendar activation date. Reading refreshes
 * selected attributes of each object in turn and builds a DlmsTariffScheduleModel from them.
 * Writing fills the calendar's passive tables, then either activates them at once or sets a
 * passive activation time, and finally writes the special days. Each step stops at its first
 * failure, posting a status message and returning null or false.
 */
using System;
using System.Threading.Tasks;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services;
using Dlms.InteractionLevel.DriverSystem.Services.Models.TariffSchedule;
using PrinoFen.Assets;
using PrinoFen.Helpers;

namespace PrinoFen.Managers.Services.TariffSchedule;

public class TariffScheduleService
{
    /// <summary>
    /// Objects are refreshed in a fixed order: calendar, then special days, then activation date.
    /// The model is built only after all three succeed, so a partial schedule is never returned.
    /// </summary>
    public async Task<DlmsTariffScheduleModel> UpdateTariffSchedule(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);
        try
        {
            var calendar = instance.Manager.Objects.GetObject<DlmsActivityСalendar>(
                SpodesObject.Calendar);
            if (calendar is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }
            // Only the active season, week and day attributes are read, matching the Active tables
            // the model is built from.
            if (!(await calendar.UpdateValues(instance.Manager, new[]
            {
                (byte) DlmsActivityСalendar.Indexes.SeasonIndex,
                (byte) DlmsActivityСalendar.Indexes.WeekIndex,
                (byte) DlmsActivityСalendar.Indexes.DayIndex,
            })).IsOk)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }

            var sdTable = instance.Manager.Objects.GetObject<DlmsSpecialDayTable>(
                SpodesObject.SpecialDaysTable);
            if (sdTable is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }
            if (!(await sdTable.UpdateValues(instance.Manager, new[]
                {
                    (byte) DlmsSpecialDayTable.Indexes.EntriesIndex,
                })).IsOk)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
            
            // The last activation timestamp lives in its own data object. Only its value attribute
            // is refreshed, and it is unwrapped twice when the model is built.
            var lastActivation = instance.Manager.Objects.GetObject<DlmsData<Dlms.Client.Types.Date.DlmsDateTime>>(
                SpodesObject.LastCalendarActivationDate);
            if (lastActivation is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }
            if (!(await lastActivation.UpdateValues(instance.Manager, new[]
                {
                    (byte) DlmsData<Dlms.Client.Types.Date.DlmsDateTime>.Indexes.ValueIndex,
                })).IsOk)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
            
            StatusPanelHelper.Send(StringResources.ReadFinish);
            // The day, week and season tables come from the calendar's active attributes. Special
            // days come from the table's entries.
            return new DlmsTariffScheduleModel(false, lastActivation.Value.Value,
                calendar.DayProfileTableActive.Value,
                calendar.WeekProfileTableActive.Value,
                calendar.SeasonProfileTableActive.Value, sdTable.Entries.Value);
        }
        catch (Exception e)
        {
            StatusPanelHelper.Send(StringResources.ReadError);
        }

        return null;
    }

    /// <summary>
    /// Writes in this order: the passive profile tables and name, then activation, then special
    /// days. A failure at a later step does not undo the passive tables already written to the
    /// meter.
    /// </summary>
    public async Task<bool> WriteTariffSchedule(DlmsTariffScheduleModel model,
        MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        try
        {
            var calendar = instance.Manager.Objects.GetObject<DlmsActivityСalendar>(
                SpodesObject.Calendar);
            if (calendar is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            // All four passive attributes, including a fixed passive calendar name, are set
            // locally first. A single WriteValues call then sends them together.
            calendar.CalendarNamePassive.Value = "NEWTS";
            calendar.DayProfileTablePassive.Value = model.DayProfileTable;
            calendar.WeekProfileTablePassive.Value = model.WeekProfileTable;
            calendar.SeasonProfileTablePassive.Value = model.SeasonProfileTable;
            if (!(await calendar.WriteValues(instance.Manager, new[]
                {
                    (byte) DlmsActivityСalendar.Indexes.DayPassiveIndex,
                    (byte) DlmsActivityСalendar.Indexes.WeekPassiveIndex,
                    (byte) DlmsActivityСalendar.Indexes.SeasonPassiveIndex,
                    (byte) DlmsActivityСalendar.Indexes.NamePassiveIndex
                })).IsOk)
            {
                StatusPanelHelper.Send(StringResources.WriteError);
                return false;
            }

            // ActivateNow invokes the calendar's activate method, which under the activity
            // calendar class copies the passive tables into the active ones at once.
            if (model.ActivateNow)
            {
                if (!(await calendar.Execute(instance.Manager,
                        (byte) DlmsActivityСalendar.Methods.Activate)).IsOk)
                {
                    StatusPanelHelper.Send(StringResources.ActivationError);
                    return false;
                }
            }
            else
            {
                // When ActivateNow is false, the model's ActivationDate goes into the passive
                // activation time attribute, and the meter performs the switch itself at that
                // time.
                calendar.PassiveCalendarActivationDate.Value = model.ActivationDate;
                if (!(await calendar.WriteValues(instance.Manager, new[]
                    {
                        (byte) DlmsActivityСalendar.Indexes.TimeIndex,
                    })).IsOk)
                {
                    StatusPanelHelper.Send(StringResources.WriteError);
                    return false;
                }
            }

            // Special days are written in both activation modes, after the calendar step has
            // succeeded.
            var sdTable = instance.Manager.Objects.GetObject<DlmsSpecialDayTable>(
                SpodesObject.SpecialDaysTable);
            if (sdTable is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }
            // The model's special-day list replaces the table's entries as a whole before the
            // write.
            sdTable.Entries.Value = model.SpecialDayTable;
            if (!(await sdTable.WriteValues(instance.Manager, new[]
                {
                    (byte) DlmsSpecialDayTable.Indexes.EntriesIndex,
                })).IsOk)
            {
                StatusPanelHelper.Send(StringResources.WriteError);
                return false;
            }
            
            StatusPanelHelper.Send(StringResources.WriteFinish);
            return true;
        }
        catch (Exception e)
        {
            StatusPanelHelper.Send(StringResources.WriteError);
        }

        return false;
    }
}
