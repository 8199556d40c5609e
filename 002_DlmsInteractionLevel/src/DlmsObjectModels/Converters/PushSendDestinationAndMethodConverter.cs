/*
 * Converts a push destination setting to and from a three-item DLMS structure: an Enum service
 * type, the destination as octet-string text, and an Enum message type. The destination text
 * reuses the octet-string text converter in both directions.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System.Collections.Generic;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class PushSendDestinationAndMethodConverter : CustomDlmsTypeConverter<PushSendDestinationAndMethod>
    {
        public PushSendDestinationAndMethod Convert(ApduObject data, DlmsManager manager)
        {
            var value = new PushSendDestinationAndMethod();

            var octetStringtoStringConverter = new OctetStringToASCIITypeConverter();

            if (data.DataType != DlmsDataType.Structure)
            {
                return null;
            }
            var structure = data.Value as ApduStructure;
            var lstStructure = structure?.Objects;
            if (lstStructure == null)
            {
                return null;
            }
            // The items are read by position and unboxed as bytes, so a structure of fewer than
            // three items or a non-byte value throws.
            value.Service = (ServiceType)(byte)lstStructure[0].Value;
            // If this item is not an octet string, Destination becomes null while the rest is
            // still filled.
            value.Destination = octetStringtoStringConverter.Convert(lstStructure[1], manager);
            value.Message = (MessageType)(byte)(lstStructure[2].Value);

            return value;
        }

        public ApduObject Convert(PushSendDestinationAndMethod value, DlmsManager manager)
        {
            var octetStringtoStringConverter = new OctetStringToASCIITypeConverter();
            // A null Destination is sent as an empty octet string, so the structure always has
            // three items.
            var list = new List<ApduObject>(3)
            {
                 new ApduObject(DlmsDataType.Enum, (byte)value.Service),
                 octetStringtoStringConverter.Convert(value.Destination?? string.Empty, manager),
                 new ApduObject(DlmsDataType.Enum, (byte)value.Message)
            };
            return new ApduObject(DlmsDataType.Structure, new ApduStructure(list));
        }
    }
}
