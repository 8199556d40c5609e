/*
 * Renders any integer DLMS value as eight hex digits, grouped in byte pairs and separated by
 * spaces. Only reading is supported.
 */
using Dlms.Client.Apdu;
using System;
using System.Text.RegularExpressions;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class NumToHexStringConverter : CustomDlmsTypeConverter<string>
    {
        public string Convert(ApduObject data, DlmsManager manager)
        {
            switch (data.DataType)
            {
                case DlmsDataType.Int64:
                case DlmsDataType.Int32:
                case DlmsDataType.UInt32:
                case DlmsDataType.LongUnsigned:
                case DlmsDataType.Int16:
                case DlmsDataType.UInt64:
                case DlmsDataType.Int8:
                case DlmsDataType.Unsigned:
                    {
                        // Widen any listed integer type, then keep the low 32 bits.
                        uint value = unchecked((uint)(data.Value is ulong
                            ? (ulong)data.Value
                            : (ulong)System.Convert.ToInt64(data.Value)));
                        // For example, Int16 -2 widens to 0xFFFFFFFFFFFFFFFE and is cut to
                        // 0xFFFFFFFE. Values wider than 32 bits lose their high half.
                        return IntToHex((int)value, false);
                    }
                default:
                    return null;
            }
        }

        private string IntToHex
                ( int value
                , bool needHexChar
                )
        {
            // "X8" pads to eight uppercase digits, and a negative int prints its two's-complement
            // form.
            string output = value.ToString("X8");

            // A space is appended after every pair, so 0x1234 gives "00 00 12 34 " with a trailing
            // space.
            output = Regex.Replace(output, ".{2}", "$0 ");

            if (needHexChar)
            {
                output += "h";
            }
            return output;

        }

        public ApduObject Convert(string value, DlmsManager manager)
        {
            // Read only: the value is never written back.
            return null;
        }
    }
}
