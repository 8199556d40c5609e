/*
 * Converts between a 32-bit unsigned value and dotted IPv4 text, with the most significant byte
 * first.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class UIntToIPTypeConverter : CustomDlmsTypeConverter<string>
    {
        public string? Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.UInt32)
                return null;

            uint ip = (uint)data.Value;

            List<ulong> octets = new List<ulong>
            {
                ip & 0xFF,
                (ip >> 8) & 0xFF,
                (ip >> 16) & 0xFF,
                (ip >> 24) & 0xFF
            };
            // The octets are gathered low byte first, so reversing them puts the high byte first:
            // 0xC0A80001 becomes 192.168.0.1.
            octets.Reverse();

            return string.Join(".", octets);
        }

        public ApduObject Convert(string ip, DlmsManager manager)
        {
            if (string.IsNullOrEmpty(ip))
            {
                // Null or empty text is written as 0.
                return new ApduObject(DlmsDataType.UInt32, (uint)0);
            }

            var parse = ip.Split('.');
            List<ulong> octets = new List<ulong>();
            foreach (var item in parse)
                octets.Add(uint.Parse(item));

            ulong result = octets[0] * 16777216 + octets[1] * 65536 + octets[2] * 256 + octets[3];

            return new ApduObject(DlmsDataType.UInt32, (uint)result);
        }
    }
}
