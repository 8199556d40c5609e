/*
 * Converts a season table entry between its APDU structure and a typed object: name, start
 * date-time and the name of the week profile it uses.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class SeasonProfile
    {
        public SeasonProfile()
        {

        }

        public SeasonProfile(string name, DlmsDateTime start, string weekName)
        {
            this.Name = name;
            this.Start = start;
            this.WeekName = weekName;
        }

        public string Name { get; set; }
        public DlmsDateTime Start { get; set; }
        public string WeekName { get; set; }

        /// <summary>
        /// Needs at least three elements and ignores any beyond the third. Element 0 is the name, 1
        /// the start and 2 the week name. Returns null when there are fewer elements or when either
        /// name fails to convert from an octet string.
        /// </summary>
        public static SeasonProfile? Parse(ApduStructure rawSeason)
        {
            if (rawSeason.Objects.Count < 3)
            {
                return null;
            }

            var converter = new OctetStringToASCIITypeConverter();
            var name = rawSeason.Objects[0];
            var start = rawSeason.Objects[1];
            var weekName = rawSeason.Objects[2];

            var stringName = converter.Convert(name, null);
            var stringWeekName = converter.Convert(weekName, null);
            if (stringName == null || stringWeekName == null)
            {
                return null;
            }

            // The start element is not type-checked; its value is taken as a byte array when it is
            // one.
            DlmsDateTime dlmsDateTime = new DlmsDateTime(start.Value as byte[]);

            return new SeasonProfile(stringName, dlmsDateTime, stringWeekName);
        }

        /// <summary>
        /// Writes the three elements in the same order Parse reads them, with the start date-time
        /// encoded as an octet string.
        /// </summary>
        public ApduStructure ToApdu()
        {
            var converter = new OctetStringToASCIITypeConverter();
            return new ApduStructure(new List<ApduObject>
            {
                converter.Convert(Name, null),
                new ApduObject(DlmsDataType.OctetString, Start.GetBytes().ToArray()),
                converter.Convert(WeekName, null),
            });
        }
    }
}
