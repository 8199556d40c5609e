/*
 * Converts an octet string to colon-separated uppercase hex pairs, such as "AB:CD", and parses hex
 * text back into bytes. The write path uses IsHex and GetValue to classify each character, pairs
 * nibbles into bytes, and trims the buffer to the number of bytes produced.
 */
using Dlms.Client.Apdu;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class OctetStringToMacTypeConverter : CustomDlmsTypeConverter<string>
    {
        public string Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.OctetString)
            {
                return null;
            }

            var macAddressWithHexBytes = (byte[])data.Value;

            var macAddressWithHexBytesLength = macAddressWithHexBytes.Length;

            // Each byte needs three characters: two hex digits and a separator.
            char[] macAddressWithHexChars = new char[macAddressWithHexBytesLength * 3];

            int index = 0;

            for (var i = 0; i < macAddressWithHexBytesLength; i++)
            {
                var b = macAddressWithHexBytes[i] >> 4;

                // 0x37 + 10 = 'A' and 0x30 = '0', so nibble 10 becomes 'A' and nibble 9 becomes
                // '9'.
                macAddressWithHexChars[index] = (char)(b > 9 ? b + 0x37 : b + 0x30);

                index++;

                b = macAddressWithHexBytes[i] & 0xF;

                macAddressWithHexChars[index] = (char)(b > 9 ? b + 0x37 : b + 0x30);

                index++;

                macAddressWithHexChars[index] = ':';

                index++;
            }

            // Drops the final colon. An empty input leaves index at 0 and returns an empty string.
            if (index > 0)
            {
                index--;
            }

            return new string(macAddressWithHexChars, 0, index);
        }

        private static bool IsHex(byte c)
        {
            return !(GetValue(c) == 0xFF);
        }

        /// <summary>
        /// Returns the nibble value for '0'-'9', 'A'-'F' or 'a'-'f', and 0xFF as a marker for any
        /// other byte.
        /// </summary>
        private static byte GetValue(byte c)
        {
            byte res = 0xFF;

            if (c > 0x2F && c < 0x3A)
            {
                res = (byte)(c - 0x30);
            }
            else if (c > 0x40 && c < 0x47)
            {
                res = (byte)(c - 0x41 + 10);
            }
            else if (c > 0x60 && c < 0x67)
            {
                res = (byte)(c - 0x61 + 10);
            }

            return res;
        }

        public ApduObject Convert(string value, DlmsManager manager)
        {
            // The buffer holds the length divided by two, rounded up. That is enough because every
            // byte consumes at least one character and every single nibble is followed by a
            // separator or the end.
            var arrayLength = value.Length / 2;

            if (value.Length % 2 != 0)
            {
                arrayLength++;
            }

            byte[] res = new byte[arrayLength];

            var firstHalf = -1;

            var index = 0;

            foreach (var hr in value)
            {
                // Each char is cut to its low eight bits before classification.
                var a = (byte)hr;
                if (IsHex(a))
                {
                    if (firstHalf == -1)
                    {
                        firstHalf = GetValue(a);
                    }
                    else if (firstHalf != -1)
                    {
                        // The second hex digit completes a byte. For example, "AB:CD" yields 0xAB
                        // and then 0xCD, and the colon is skipped.
                        res[index] = (byte)(firstHalf << 4 | GetValue(a));

                        firstHalf = -1;

                        index++;
                    }
                }
                else if (firstHalf != -1 && a == (byte)' ')
                {
                    // A lone digit followed by a space becomes its own byte, so "A B" yields 0x0A
                    // and 0x0B.
                    res[index] = (byte)firstHalf;

                    firstHalf = -1;

                    index++;
                }
                else
                {
                    // Any other separator discards a pending single digit, so "A:B" loses the A
                    // and yields only 0x0B.
                    firstHalf = -1;
                }
            }

            // A trailing odd digit becomes a final byte of its own.
            if (firstHalf != -1)
            {
                res[index] = (byte)firstHalf;

                index++;
            }

            // Copies only the bytes actually produced, so the result drops the unused tail of the
            // buffer.
            var ByteArrayParsed = new byte[index];

            System.Buffer.BlockCopy(res, 0, ByteArrayParsed, 0, index);

            return new ApduObject(DlmsDataType.OctetString, ByteArrayParsed);
        }
    }
}
