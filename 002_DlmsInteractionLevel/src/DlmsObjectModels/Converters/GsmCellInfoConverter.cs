/*
 * Decodes a four-field DLMS structure into GSMCellInfo. Encoding always returns null.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class GsmCellInfoConverter : CustomDlmsTypeConverter<GSMCellInfo>
{
    public GSMCellInfo Convert(ApduObject data, DlmsManager manager)
    {
        // Any other DLMS type gives an empty GSMCellInfo, not null.
        if (data.DataType != DlmsDataType.Structure)
            return new GSMCellInfo();

        GSMCellInfo info = new GSMCellInfo();
        var structure = data.Value as ApduStructure;


        // Fields are read by position: cell id as a string, location as UInt16, then signal
        // quality and BER as bytes. A different boxed type throws InvalidCastException.
        info.CellId = structure.Objects[0].Value.ToString();
        info.LocationId = (UInt16)structure.Objects[1].Value;
        info.SignalQuality = (byte)structure.Objects[2].Value;
        info.Ber = (byte)structure.Objects[3].Value;

        return info;
    }

    public ApduObject Convert(GSMCellInfo value, DlmsManager manager)
    {
        return null;
    }
}
