/*
 * Converts a special-day table entry between its APDU structure and a typed object holding its
 * index, its date and the id of the day profile it uses.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types.Date;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class SpecialDay
    {

        public SpecialDay(ushort index, DlmsDate date, byte dayId)
        {
            Index = index;
            Date = date;
            DayId = dayId;
        }

        public ushort Index { get; set; }
        public DlmsDate Date { get; set; }
        public byte DayId { get; set; }

        /// <summary>
        /// Needs at least three elements. Element 0 must be LongUnsigned and element 2 must be
        /// Unsigned, otherwise the result is null. The date element at position 1 is not
        /// type-checked; its value is read as a byte array.
        /// </summary>
        public static SpecialDay? Parse(ApduStructure rawSD)
        {
            if (rawSD.Objects.Count < 3)
            {
                return null;
            }

            var index = rawSD.Objects[0];
            if (index.DataType != DlmsDataType.LongUnsigned)
            {
                return null;
            }

            var dayId = rawSD.Objects[2];
            if (dayId.DataType != DlmsDataType.Unsigned)
            {
                return null;
            }

            var iValue = (ushort)index.Value!;
            var diValue = (byte)dayId.Value!;
            DlmsDate date = new DlmsDate(rawSD.Objects[1].Value as byte[]);

            return new SpecialDay(iValue, date, diValue);
        }

        /// <summary>
        /// Emits index, date bytes and day id in the order Parse expects, using the same data types
        /// it checks.
        /// </summary>
        public ApduStructure ToApdu()
        {
            return new ApduStructure(new List<ApduObject>
            {
                new ApduObject(DlmsDataType.LongUnsigned, Index),
                new ApduObject(DlmsDataType.OctetString, Date.GetBytes().ToArray()),
                new ApduObject(DlmsDataType.Unsigned, DayId)
            });
        }
    }
}
