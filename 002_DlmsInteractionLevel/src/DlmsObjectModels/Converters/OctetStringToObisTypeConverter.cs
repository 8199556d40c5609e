/*
 * Converts between a six-byte OBIS octet string and its dotted decimal form, for example
 * [1,0,1,8,0,255] and "1.0.1.8.0.255".
 */
using Dlms.Client.Apdu;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class OctetStringToObisTypeConverter : CustomDlmsTypeConverter<string>
    {
        public string Convert(ApduObject data, DlmsManager? manager = null)
        {
            if (data.DataType != DlmsDataType.OctetString)
            {
                return null;
            }
            var res = (byte[])data.Value;
            // Bytes beyond the sixth are ignored, and fewer than six bytes throw
            // IndexOutOfRangeException.
            return ((res[0] & 0xFF).ToString() + "." + (res[1] & 0xFF).ToString() + "." + (res[2] & 0xFF).ToString() + "." + (res[3] & 0xFF).ToString() + "." + (res[4] & 0xFF).ToString() + "." + (res[5] & 0xFF).ToString());
        }

        public ApduObject Convert(string value, DlmsManager? manager = null)
        {
            string[] words = value.Split('.');
            byte[] res = new byte[6];
            byte i = 0;
            foreach (string s in words)
            {
                // A part above 255 or a non-number throws from byte.Parse. More than six parts
                // overflow the array, and fewer than six leave the trailing bytes as 0.
                res[i] = byte.Parse(s);
                i++;
            }

            return new ApduObject(DlmsDataType.OctetString, res);
        }
    }
}
