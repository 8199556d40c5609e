/*
 * Reads the first byte of an octet string; writing is not supported.
 */
using Dlms.Client.Apdu;
using System;
using System.Linq;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class OctetStringToByteConverter : CustomDlmsTypeConverter<byte>
    {
        public byte Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.OctetString)
            {
                // Other tags give 0, which cannot be told apart from a real leading zero byte.
                return 0;
            }
            var resOct = (byte[])data.Value;

            // An empty octet string makes First throw InvalidOperationException.
            return resOct.First();
        }

        public ApduObject Convert(byte value, DlmsManager manager)
        {
            // Read only: the value is never written back.
            return null;
        }
    }
}
