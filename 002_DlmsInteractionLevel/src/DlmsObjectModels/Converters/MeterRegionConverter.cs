/*
 * Maps the meter region enum to and from a DLMS Unsigned (one byte) in both directions.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.Client.Apdu;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class MeterRegionConverter : CustomDlmsTypeConverter<MeterRegion>
    {
        public MeterRegion Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.Unsigned)
            {
                // Other tags fall back to RU. A byte with no matching enum member is still cast
                // through and passed on unchanged.
                return MeterRegion.RU;
            }
            return (MeterRegion)(byte)data.Value;
        }

        public ApduObject Convert(MeterRegion value, DlmsManager manager)
        {
            return new ApduObject(DlmsDataType.Unsigned, (byte)value);
        }
    }
}
