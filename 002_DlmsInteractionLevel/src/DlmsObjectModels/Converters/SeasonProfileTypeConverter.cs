/*
 * Converts an array of season profiles to and from a DLMS Array of structures. Each element is
 * parsed or serialised by SeasonProfile itself.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System.Collections.Generic;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class SeasonProfileTypeConverter : CustomDlmsTypeConverter<SeasonProfile[]>
    {
        public SeasonProfile[] Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.Array)
            {
                // An empty array yields an empty result, not null.
                return null;
            }
            var structure = data.Value as ApduStructure;
            var lstStructure = structure?.Objects;
            if (lstStructure == null)
            {
                return null;
            }
            var result = new List<SeasonProfile>();

            foreach (var item in lstStructure)
            {
                var season = Objects.SeasonProfile.Parse(item.Value as ApduStructure);
                // One unparseable element makes the whole result null. Callers get either every
                // season or none.
                if (season == null)
                {
                    return null;
                }
                result.Add(season);
            }

            return result.ToArray();
        }

        /// <summary>
        /// A null array throws NullReferenceException at the loop.
        /// </summary>
        public ApduObject Convert(SeasonProfile[] values, DlmsManager manager)
        {
            var list = new List<ApduObject>();

            foreach (var value in values)
            {
                var apduStructure = value.ToApdu();

                // Each profile's fields are wrapped as one Structure element, in the same order as
                // the input array.
                list.Add(new ApduObject(DlmsDataType.Structure, apduStructure));
            }

            return new ApduObject(DlmsDataType.Array, new ApduStructure(list));
        }
    }
}
