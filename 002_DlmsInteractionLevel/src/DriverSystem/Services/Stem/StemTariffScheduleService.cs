/*
 * Reads and writes a meter's tariff schedule through its activity calendar object, its special-day
 * table and a last-activation date object. Read fetches calendar attributes 3, 4 and 5, then the
 * special-day entries, then the activation date, and builds a model from them. Write stages the
 * passive calendar, then either activates it at once or writes an activation date, and writes the
 * special days last. Both methods turn any missing object, non-OK reply or thrown exception into
 * null or false.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DriverSystem.Services.Models.TariffSchedule;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemTariffScheduleService : ITariffScheduleService
{
    public async Task<DlmsTariffScheduleModel?> Read(DlmsManager dlmsManager)
    {
        try
        {
            var calendar = dlmsManager.Objects.GetObject<DlmsActivityСalendar>(SpodesObject.Calendar);
            if (calendar == null)
            {
                return null;
            }

            // These attributes hold the active season, week and day profile tables, which are the
            // three calendar values passed into the model below.
            var calendarResult = await calendar.UpdateValues(dlmsManager,
                [3, 4, 5]);
            if (!calendarResult.IsOk)
            {
                return null;
            }

            var sdTable = dlmsManager.Objects.GetObject<DlmsSpecialDayTable>(SpodesObject.SpecialDaysTable);
            if (sdTable == null)
            {
                return null;
            }

            var sdResult = await sdTable.UpdateValues(dlmsManager, 2);
            if (!sdResult.IsOk)
            {
                return null;
            }

            var lastActivation = dlmsManager.Objects.GetObject<DlmsData<DlmsDateTime>>(SpodesObject.LastCalendarActivationDate);
            if (lastActivation == null)
            {
                return null;
            }

            var lastActivationResult = await lastActivation.UpdateValues(dlmsManager, 2);
            if (!lastActivationResult.IsOk)
            {
                return null;
            }

            // The null-forgiving reads assume each successful update filled its value. If one did
            // not, the exception is caught below and Read returns null instead of a partial model.
            return new DlmsTariffScheduleModel(
                false,
                lastActivation.Value!.Value,
                calendar.DayProfileTableActive.Value!,
                calendar.WeekProfileTableActive.Value!,
                calendar.SeasonProfileTableActive.Value!,
                sdTable.Entries.Value!);
        }
        catch
        {
            return null;
        }
    }

    public async Task<bool> Write(DlmsManager dlmsManager, DlmsTariffScheduleModel model)
    {
        try
        {
            var calendar = dlmsManager.Objects.GetObject<DlmsActivityСalendar>(SpodesObject.Calendar);
            if (calendar == null)
            {
                return false;
            }

            // The passive calendar name is fixed here and is not taken from the model.
            calendar.CalendarNamePassive.Value = "NEWTS";
            calendar.DayProfileTablePassive.Value = model.DayProfileTable;
            calendar.WeekProfileTablePassive.Value = model.WeekProfileTable;
            calendar.SeasonProfileTablePassive.Value = model.SeasonProfileTable;
            // The writes run in the order 9, 8, 7, 6, so day profiles reach the meter before the
            // week and season tables and the name. A failure here returns before anything is
            // activated.
            var calendarWriteResult = await calendar.WriteValues(dlmsManager,
                [9, 8, 7, 6]);
            if (!calendarWriteResult.IsOk)
            {
                return false;
            }

            // Method 1 switches the meter to the passive calendar right away. Otherwise attribute
            // 10 stores the date on which the meter switches over by itself.
            if (model.ActivateNow)
            {
                var activateResult = await calendar.Execute(dlmsManager, 1);
                if (!activateResult.IsOk)
                {
                    return false;
                }
            }
            else
            {
                calendar.PassiveCalendarActivationDate.Value = model.ActivationDate;
                var dateWriteResult = await calendar.WriteValues(dlmsManager, [10]);
                if (!dateWriteResult.IsOk)
                {
                    return false;
                }
            }

            // Special days are written last, so a failure from here on leaves the new calendar
            // already written, and possibly already active, on the meter.
            var sdTable = dlmsManager.Objects.GetObject<DlmsSpecialDayTable>(SpodesObject.SpecialDaysTable);
            if (sdTable == null)
            {
                return false;
            }

            sdTable.Entries.Value = model.SpecialDayTable;
            var sdWriteResult = await sdTable.WriteValues(dlmsManager, 2);
            if (!sdWriteResult.IsOk)
            {
                return false;
            }

            return true;
        }
        catch
        {
            return false;
        }
    }
}
