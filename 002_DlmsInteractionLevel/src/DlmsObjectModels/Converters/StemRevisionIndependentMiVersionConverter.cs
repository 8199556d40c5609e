/*
 * Reads a version from an octet string and keeps only the version built from bytes 4 to 7, with
 * its second number forced to 0. Writing a version back is not supported.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class StemRevisionIndependentMiVersionConverter : CustomDlmsTypeConverter<Version>
    {
        public Version Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.OctetString)
                return null;

            StemSoftwareVersion parse = new ((byte[])data.Value);

            if (parse.MiVersion == null)
                return null;

            // The minor part is replaced by 0: bytes 9, 1, 3 and 7 in positions 4 to 7 give
            // 9.0.3.7.
            return new Version(parse.MiVersion.Major, 0, parse.MiVersion.Build, parse.MiVersion.Revision);
        }

        public ApduObject Convert(Version value, DlmsManager manager)
        {
            throw new NotSupportedException();
        }
    }
}
