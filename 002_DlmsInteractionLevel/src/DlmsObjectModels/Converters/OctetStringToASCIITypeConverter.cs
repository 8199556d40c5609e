/*
 * Converts between an octet string and text using Encoding.Default in both directions.
 */
using Dlms.Client.Apdu;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class OctetStringToASCIITypeConverter : CustomDlmsTypeConverter<string>
    {
        public string Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.OctetString)
            {
                return null;
            }
            var res = (byte[])data.Value;
            // Encoding.Default is UTF-8 on .NET Core and later and the system ANSI code page on
            // .NET Framework, so the text is not limited to ASCII.
            return System.Text.Encoding.Default.GetString(res);
        }

        public ApduObject Convert(string value, DlmsManager manager)
        {
            // A null string throws ArgumentNullException.
            return new ApduObject(DlmsDataType.OctetString, System.Text.Encoding.Default.GetBytes(value));
        }
    }
}
