/*
 * Reads and writes GatewayConnectionStatus as one DLMS unsigned byte.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class GatewayConnectionStatusConverter : CustomDlmsTypeConverter<GatewayConnectionStatus>
{
    public GatewayConnectionStatus Convert(ApduObject data, DlmsManager manager)
    {
        // A value of the wrong type falls back to NotActive, not to the enum default, so callers
        // see it as "not active".
        if (data.DataType != DlmsDataType.Unsigned)
            return GatewayConnectionStatus.NotActive;
        return (GatewayConnectionStatus)(byte)data.Value;
    }

    public ApduObject Convert(GatewayConnectionStatus value, DlmsManager manager)
    {
        return new ApduObject(DlmsDataType.Unsigned, (byte)value);
    }
}
