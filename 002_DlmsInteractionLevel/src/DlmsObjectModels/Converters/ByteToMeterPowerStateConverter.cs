/*
 * Reads and writes MeterPowerStateEnum as a single DLMS unsigned byte.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class ByteToMeterPowerStateConverter : CustomDlmsTypeConverter<MeterPowerStateEnum>
{
    public MeterPowerStateEnum Convert(ApduObject data, DlmsManager manager)
    {
        // A value of any other DLMS type gives default, the enum's zero value.
        if (data.DataType != DlmsDataType.Unsigned)
            return default;
        return (MeterPowerStateEnum)(byte)data.Value;
    }

    public ApduObject Convert(MeterPowerStateEnum value, DlmsManager manager)
    {
        return new ApduObject(DlmsDataType.Unsigned, (byte)value);
    }
}
