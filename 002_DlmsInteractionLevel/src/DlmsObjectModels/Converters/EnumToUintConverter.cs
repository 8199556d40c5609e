/*
 * Reads a DLMS enum byte as a uint. Encoding always returns null.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class EnumToUintConverter : CustomDlmsTypeConverter<uint>
{
    public uint Convert(ApduObject data, DlmsManager manager)
    {
        // Any other DLMS type gives 0, which looks the same as a real enum value of 0.
        if (data.DataType != DlmsDataType.Enum)
            return (uint)0;

        return (byte)data.Value;
    }

    public ApduObject Convert(uint value, DlmsManager manager)
    {
        return null;
    }
}
