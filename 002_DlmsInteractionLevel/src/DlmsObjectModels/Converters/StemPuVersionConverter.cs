/*
 * Reads the octet string as a software version block and returns its PuVersion part. Writing is
 * not supported.
 */
using Dlms.Client.Apdu;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class StemPuVersionConverter : CustomDlmsTypeConverter<Version>
    {
        public Version Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.OctetString)
            {
                return null;
            }

            // The raw bytes are passed on as they are, and splitting them into version fields is
            // left to StemSoftwareVersion.
            var stemSoftwareVersions = new StemSoftwareVersion((byte[])data.Value);

            return stemSoftwareVersions.PuVersion;
        }

        public ApduObject Convert(Version value, DlmsManager manager)
        {
            // Read only: the value is never written back.
            return null;
        }
    }
}
