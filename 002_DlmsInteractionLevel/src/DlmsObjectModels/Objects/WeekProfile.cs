/*
 * Converts a week profile entry between its APDU structure and a typed object: a name followed by
 * seven day-profile ids, Monday through Sunday.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class WeekProfile
    {
        public WeekProfile(string name, byte monday, byte tuesday, byte wednesday, byte thursday, byte friday, byte saturday, byte sunday)
        {
            this.Name = name;
            this.Monday = monday;
            this.Tuesday = tuesday;
            this.Wednesday = wednesday;
            this.Thursday = thursday;
            this.Friday = friday;
            this.Saturday = saturday;
            this.Sunday = sunday;
        }

        public string Name { get; set; }
        public byte Monday { get; set; }
        public byte Tuesday { get; set; }
        public byte Wednesday { get; set; }
        public byte Thursday { get; set; }
        public byte Friday { get; set; }
        public byte Saturday { get; set; }
        public byte Sunday { get; set; }

        /// <summary>
        /// Needs at least eight elements: the name, then one Unsigned day id for each weekday from
        /// Monday to Sunday. Any name that fails to convert, or any day of another type, makes the
        /// whole result null.
        /// </summary>
        public static WeekProfile? Parse(ApduStructure rawWeek)
        {
            if (rawWeek.Objects.Count < 8)
            {
                return null;
            }

            var name = rawWeek.Objects[0];
            var converter = new OctetStringToASCIITypeConverter();
            var stringName = converter.Convert(name, null);
            if (stringName == null)
            {
                return null;
            }

            var monday = ParseDay(rawWeek.Objects[1]);
            var tuesday = ParseDay(rawWeek.Objects[2]);
            var wednesday = ParseDay(rawWeek.Objects[3]);
            var thursday = ParseDay(rawWeek.Objects[4]);
            var friday = ParseDay(rawWeek.Objects[5]);
            var saturday = ParseDay(rawWeek.Objects[6]);
            var sunday = ParseDay(rawWeek.Objects[7]);

            if (!monday.HasValue || !tuesday.HasValue || !wednesday.HasValue || !thursday.HasValue ||
                !friday.HasValue || !saturday.HasValue || !sunday.HasValue)
            {
                return null;
            }

            return new WeekProfile(stringName, monday.Value, tuesday.Value, wednesday.Value, thursday.Value, friday.Value, saturday.Value, sunday.Value);
        }

        /// <summary>
        /// The type check comes before the cast, so a value of another DLMS type yields null
        /// instead of being cast.
        /// </summary>
        private static byte? ParseDay(ApduObject apduObject)
        {
            if (apduObject.DataType != DlmsDataType.Unsigned)
            {
                return null;
            }

            return (byte)apduObject.Value!;
        }

        /// <summary>
        /// Writes the name and the seven day ids in the same positions Parse reads them from, each
        /// day as Unsigned.
        /// </summary>
        public ApduStructure ToApdu()
        {
            var converter = new OctetStringToASCIITypeConverter();
            return new ApduStructure(new List<ApduObject>
            {
                converter.Convert(Name, null),
                new ApduObject(DlmsDataType.Unsigned, Monday),
                new ApduObject(DlmsDataType.Unsigned, Tuesday),
                new ApduObject(DlmsDataType.Unsigned, Wednesday),
                new ApduObject(DlmsDataType.Unsigned, Thursday),
                new ApduObject(DlmsDataType.Unsigned, Friday),
                new ApduObject(DlmsDataType.Unsigned, Saturday),
                new ApduObject(DlmsDataType.Unsigned, Sunday),
            });
        }
    }
}
