/*
 * Reads a three-item DLMS structure into a MonitoredValueStructure: object type as LongUnsigned,
 * logical name as a six-byte OBIS octet string, and attribute index as Int8. Each item is checked
 * for its tag, and the whole result is null if any check fails. Writing is not supported.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class MonitoredValueStructureTypeConverter : CustomDlmsTypeConverter<MonitoredValueStructure>
    {
        private static ObjectType? ParseObjectType(ApduObject apduObject)
        {
            if (apduObject.DataType != DlmsDataType.LongUnsigned) return null;

            return (ObjectType)(ushort)apduObject.Value;
        }

        private static byte? ParseIndex(ApduObject apduObject)
        {
            if (apduObject.DataType != DlmsDataType.Int8) return null;

            // The signed byte is reinterpreted as unsigned, so -1 becomes 255.
            return (byte)(sbyte)apduObject.Value;
        }

        public MonitoredValueStructure Convert(ApduObject data, DlmsManager manager)
        {
            var octetStringToObisTypeConverter = new OctetStringToObisTypeConverter();
            if (data.DataType != DlmsDataType.Structure)
            {
                return null;
            }
            var structure = data.Value as ApduStructure;
            var lstStructure = structure?.Objects;
            // A structure with fewer than three items throws from the indexing below rather than
            // returning null.
            if (lstStructure == null)
            {
                return null;
            }

            var objectType = ParseObjectType(lstStructure[0]);
            var objectLogicalName = octetStringToObisTypeConverter.Convert(lstStructure[1], manager);
            var objectAttributeIndex = ParseIndex(lstStructure[2]);
            
            // One bad item rejects the whole structure, so callers never receive a partly filled
            // value.
            if (objectAttributeIndex == null || objectLogicalName == null || objectType == null)
            {
                return null;
            }
            
            return new MonitoredValueStructure(objectType.Value, objectLogicalName, objectAttributeIndex.Value);
        }

        public ApduObject Convert(MonitoredValueStructure values, DlmsManager manager)
        {
            return null;
        }
    }
}
