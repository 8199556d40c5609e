/*
 * Carries a complete tariff schedule: the day, week and season profile tables, the special days,
 * and whether to activate now or at a given date. The constructor assigns all six properties; the
 * arrays are stored by reference, so later edits to the caller's arrays show through here.
 */
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.TariffSchedule
{
    public class DlmsTariffScheduleModel
    {
        public DlmsTariffScheduleModel(
            bool activateNow, 
            DlmsDateTime activationDate, 
            DayProfile[] dayProfileTable, 
            WeekProfile[] weekProfileTable, 
            SeasonProfile[] seasonProfileTable, 
            SpecialDay[] specialDayTable)
        {
            ActivateNow = activateNow;
            ActivationDate = activationDate;
            SpecialDayTable = specialDayTable;
            DayProfileTable = dayProfileTable;
            WeekProfileTable = weekProfileTable;
            SeasonProfileTable = seasonProfileTable;
        }

        /// <summary>
        /// ActivateNow and ActivationDate are both kept as passed. Nothing in this class decides
        /// which one applies when both are set.
        /// </summary>
        public bool     ActivateNow             { get; set; }
        public DlmsDateTime ActivationDate         { get; set; }
        public DayProfile[] DayProfileTable         { get; set; }
        public WeekProfile[] WeekProfileTable        { get; set; }
        public SeasonProfile[] SeasonProfileTable      { get; set; }
        public SpecialDay[] SpecialDayTable         { get; set; }
    }
}
