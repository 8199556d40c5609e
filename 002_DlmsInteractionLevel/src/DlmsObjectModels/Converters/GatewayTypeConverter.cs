/*
 * Reads and writes GatewayType as one DLMS unsigned byte.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class GatewayTypeConverter : CustomDlmsTypeConverter<GatewayType>
{
    public GatewayType Convert(ApduObject data, DlmsManager manager)
    {
        // A value of the wrong type is reported as GatewayType.Unknown.
        if (data.DataType != DlmsDataType.Unsigned)
            return GatewayType.Unknown;
        return (GatewayType)(byte)data.Value;
    }

    public ApduObject Convert(GatewayType value, DlmsManager manager)
    {
        return new ApduObject(DlmsDataType.Unsigned, (byte)value);
    }
}
