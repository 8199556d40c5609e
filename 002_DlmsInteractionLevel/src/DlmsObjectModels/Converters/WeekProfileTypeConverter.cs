/*
 * Converts between an array of structures and an array of WeekProfile objects. Reading hands each
 * element to WeekProfile.Parse, and writing hands each profile to ToApdu.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class WeekProfileTypeConverter : CustomDlmsTypeConverter<WeekProfile[]>
    {
        public WeekProfile[]? Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.Array)
                return null;

            var weekProfiles = (data.Value as ApduStructure)?.Objects;
            if (weekProfiles == null)
                return null;

            List<WeekProfile> profiles = new List<WeekProfile>();
            foreach (var item in weekProfiles)
            {
                // Each element's value is cast directly, so an element that is not a structure
                // throws rather than returning null.
                WeekProfile prof = WeekProfile.Parse((ApduStructure)item.Value);
                if (prof is null)
                {
                    // One element that cannot be parsed discards the whole array and returns null.
                    return null;
                }
                profiles.Add(prof);
            }

            return profiles.ToArray();
        }

        public ApduObject Convert(WeekProfile[] values, DlmsManager manager)
        {
            List<ApduObject> profiles = new List<ApduObject>();
            foreach (var value in values)
            {
                ApduStructure stru = value.ToApdu();
                // Each profile is wrapped as a Structure inside the outer Array, which is the same
                // shape the reading method expects.
                profiles.Add(new ApduObject(DlmsDataType.Structure, stru));
            }

            return new ApduObject(DlmsDataType.Array, new ApduStructure(profiles));
        }
    }
}
