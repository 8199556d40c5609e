/*
 * Converts a DLMS array of structures to DayProfile objects and back, handing each element to
 * DayProfile.Parse or DayProfile.ToApdu.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class DayProfileTypeConverter : CustomDlmsTypeConverter<DayProfile[]>
{
    public DayProfile[] Convert(ApduObject data, DlmsManager manager)
    {
        if (data.DataType != DlmsDataType.Array)
            return null;
        var structure = data.Value as ApduStructure;
        var objs = structure?.Objects;
        if (objs == null)
            return null;

        List<DayProfile> list = new List<DayProfile>();
        foreach (var obj in objs)
        {
            // Non-structure elements reach Parse as null. Whenever Parse returns null, the whole
            // array decode returns null.
            var item = DayProfile.Parse(obj.Value as ApduStructure);
            if (item == null)
                return null;
            list.Add(item);
        }
        return list.ToArray();
    }

    public ApduObject Convert(DayProfile[] values, DlmsManager manager)
    {
        List<ApduObject> objs = new List<ApduObject>();
        foreach (var value in values)
        {
            var str = value.ToApdu();
            // Each profile's own encoding is wrapped as one Structure element of the array.
            objs.Add(new ApduObject(DlmsDataType.Structure,str));

        }
        return new ApduObject(DlmsDataType.Array, new ApduStructure(objs));
    }
}
