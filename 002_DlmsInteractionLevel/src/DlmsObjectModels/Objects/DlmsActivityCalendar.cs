/*
 * Models an activity calendar as two parallel sets of attributes: the active calendar at indices 2
 * to 5 and the passive calendar at 6 to 9, each with a name and season, week and day profile
 * tables. Attribute 10 holds the passive calendar's activation time, and method 1 takes no
 * argument. The Indexes enum repeats the attribute numbers used in the declarations, so a
 * renumbered attribute must be changed in both places.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;
using AccessMode = Dlms.InteractionLevel.DlmsObjectModels.Enums.AccessMode;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsActivityСalendar : DlmsObject
    {
        //0-0:13.0.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.ActivatyCalendar;

        //AM RO

        public DlmsAttribute<string> CalendarNameActive { get; } = new DlmsAttribute<string>(DlmsDataType.OctetString, 2, new OctetStringToASCIITypeConverter(), AccessMode.Read);
        
        //SeasonProfile[]
        public DlmsAttribute<SeasonProfile[]> SeasonProfileTableActive { get; } = new DlmsAttribute<SeasonProfile[]>(DlmsDataType.Array, 3, new SeasonProfileTypeConverter(), AccessMode.Read);

        //WeekProfile[]
        public DlmsAttribute<WeekProfile[]> WeekProfileTableActive { get; } = new DlmsAttribute<WeekProfile[]>(DlmsDataType.Array, 4, new WeekProfileTypeConverter(), AccessMode.Read);

        //DayProfile[]
        public DlmsAttribute<DayProfile[]> DayProfileTableActive { get; } = new DlmsAttribute<DayProfile[]>(DlmsDataType.Array, 5, new DayProfileTypeConverter(), AccessMode.Read);

        /// <summary>
        /// Each passive attribute uses the same converter as its active counterpart, so both
        /// calendars decode identically; all of them are declared read-only here.
        /// </summary>
        public DlmsAttribute<string> CalendarNamePassive { get; } = new DlmsAttribute<string>(DlmsDataType.OctetString, 6, new OctetStringToASCIITypeConverter(), AccessMode.Read);

        //SeasonProfile[]
        public DlmsAttribute<SeasonProfile[]> SeasonProfileTablePassive { get; } = new DlmsAttribute<SeasonProfile[]>(DlmsDataType.Array, 7, new SeasonProfileTypeConverter(), AccessMode.Read);

        //WeekProfile[]
        public DlmsAttribute<WeekProfile[]> WeekProfileTablePassive { get; } = new DlmsAttribute<WeekProfile[]>(DlmsDataType.Array, 8, new WeekProfileTypeConverter(), AccessMode.Read);

        //DayProfile[]
        public DlmsAttribute<DayProfile[]> DayProfileTablePassive { get; } = new DlmsAttribute<DayProfile[]>(DlmsDataType.Array, 9, new DayProfileTypeConverter(), AccessMode.Read);
        
        public DlmsAttribute<DlmsDateTime> PassiveCalendarActivationDate { get; } = new DlmsAttribute<DlmsDateTime>(DlmsDataType.OctetString, 10, null, AccessMode.Read);
        
        /// <summary>
        /// Declared with NullData, so the method carries no parameter.
        /// </summary>
        public DlmsMethod ActivePassiveCalendar { get; } = new DlmsMethod(DlmsDataType.NullData, 1, MethodAccessMode.Access);

        /// <summary>
        /// The byte values match the attribute indices in the declarations above; attribute 2, the
        /// active calendar name, has no entry.
        /// </summary>
        public enum Indexes : byte
        {
            SeasonIndex = 3,
            WeekIndex = 4,
            DayIndex = 5,
            NamePassiveIndex = 6,
            SeasonPassiveIndex = 7,
            WeekPassiveIndex = 8,
            DayPassiveIndex = 9,
            TimeIndex = 10
        }

        /// <summary>
        /// Activate equals the method index of ActivePassiveCalendar.
        /// </summary>
        public enum Methods : byte
        {
            Activate = 1
        }

        public DlmsActivityСalendar(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }
    }
}
