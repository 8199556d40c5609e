/*
 * Converts between an octet string and text using the windows-1251 code page in both directions.
 */
using Dlms.Client.Apdu;
using System;
using System.Text;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class OctetStringToWindows1251TypeConverter : CustomDlmsTypeConverter<string>
    {
        private static string _encoding = "windows-1251";
        public string Convert(ApduObject data, DlmsManager manager)
        {
            // On .NET Core this name resolves only after CodePagesEncodingProvider has been
            // registered; otherwise GetEncoding throws. The lookup runs before the tag check, so
            // even a non-octet-string input can throw here.
            var encoding = System.Text.Encoding.GetEncoding(_encoding);
            if (data.DataType != DlmsDataType.OctetString)
            {
                return null;
            }
            var res = (byte[])data.Value;
            return encoding.GetString(res);
        }

        public ApduObject Convert(string value, DlmsManager manager)
        {
            var encoding = System.Text.Encoding.GetEncoding(_encoding);
            return new ApduObject(DlmsDataType.OctetString, encoding.GetBytes(value));
        }
    }
}
