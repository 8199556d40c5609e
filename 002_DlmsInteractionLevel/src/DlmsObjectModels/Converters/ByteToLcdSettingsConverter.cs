/*
 * Reads and writes LcdSettings as a single DLMS unsigned byte.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class ByteToLcdSettingsConverter : CustomDlmsTypeConverter<LcdSettings>
{
    public LcdSettings Convert(ApduObject data, DlmsManager manager)
    {
        // A value of any other DLMS type gives default(LcdSettings), not an error.
        if (data.DataType != DlmsDataType.Unsigned)
            return default;
        return (LcdSettings)(byte)data.Value;
    }

    public ApduObject Convert(LcdSettings value, DlmsManager manager)
    {
        return new ApduObject(DlmsDataType.Unsigned, (byte)value);
    }
}
