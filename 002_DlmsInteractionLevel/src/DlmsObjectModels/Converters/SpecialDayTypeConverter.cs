/*
 * Converts an array of special days to and from a DLMS Array of structures. Each element is parsed
 * or serialised by SpecialDay itself.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System.Collections.Generic;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class SpecialDayTypeConverter : CustomDlmsTypeConverter<SpecialDay[]>
    {
        public SpecialDay[] Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.Array)
            {
                return null;
            }
            var structure = data.Value as ApduStructure;
            var lstStructure = structure?.Objects;
            if (lstStructure == null)
            {
                return null;
            }
            var result = new List<SpecialDay>();

            foreach (var item in lstStructure)
            {
                var day = Objects.SpecialDay.Parse(item.Value as ApduStructure);
                // One unparseable element makes the whole result null, so partial lists are never
                // returned.
                if (day == null)
                {
                    return null;
                }
                result.Add(day);
            }

            return result.ToArray();
        }

        /// <summary>
        /// A null array throws NullReferenceException at the loop.
        /// </summary>
        public ApduObject Convert(SpecialDay[] values, DlmsManager manager)
        {
            var list = new List<ApduObject>();

            foreach (var value in values)
            {
                var apduStructure = value.ToApdu();

                // Each day becomes one Structure element, in input order, inside the outer Array.
                list.Add(new ApduObject(DlmsDataType.Structure, apduStructure));
            }

            return new ApduObject(DlmsDataType.Array, new ApduStructure(list));
        }
    }
}
