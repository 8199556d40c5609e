/*
 * Maps an octet string to a dictionary and back: each byte's position is an interface and its
 * value is the protocol.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class ByteArrayToProtocolManagerConverter : CustomDlmsTypeConverter<Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol>>
{
    public Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol> Convert(ApduObject data, DlmsManager manager)
    {
        if (data.DataType != DlmsDataType.OctetString)
            return null;
        var values = (byte[])data.Value;
        Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol> dic = new Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol>();

        for (int i = 0; i < values.Length; i++)
        {
            var val = values[i];

            // Bytes {2, 0} give interface 0 → protocol 2 and interface 1 → protocol 0. The decoder
            // does not check the string's length.
            dic[(ProtocolManagerInterface)(byte)i] = (ProtocolManagerProtocol)val;
        }
        return dic;

    }

    public ApduObject Convert(Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol> value, DlmsManager manager)
    {
        // The output is always 6 bytes. Interfaces missing from the dictionary stay 0, and a key
        // value of 6 or more throws IndexOutOfRangeException.
        byte[] values = new byte[6];
        foreach (var item in value)
        {
            values[(byte)item.Key] = (byte)item.Value;
        }
        return new ApduObject(DlmsDataType.OctetString, values);

    }
}
