/*
 * Converts between visible-string values and text, using Encoding.Default in both directions so
 * that bytes are read and written with the same runtime-dependent encoding. Any other data type
 * reads as null.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types;
using System.Text;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class StringToASCIITypeConverter : CustomDlmsTypeConverter<string>
    {
        public string Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.VisibleString)
                return null;

            byte[] bytes = (byte[])data.Value;
            return Encoding.Default.GetString(bytes);
        }

        public ApduObject Convert(string value, DlmsManager manager)
        {
            return new ApduObject(DlmsDataType.VisibleString, Encoding.Default.GetBytes(value));
        }
    }
}
