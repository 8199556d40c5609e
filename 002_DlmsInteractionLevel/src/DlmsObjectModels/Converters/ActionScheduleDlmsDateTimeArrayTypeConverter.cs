/*
 * Converts in both directions between a DLMS array of two-octet-string structures and a
 * DlmsDateTime array, with time at position 0 and date at position 1.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types.Date;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class ActionScheduleDlmsDateTimeArrayTypeConverter : CustomDlmsTypeConverter<DlmsDateTime[]>
{
    public DlmsDateTime[] Convert(ApduObject data, DlmsManager manager)
    {
        if (data.DataType != DlmsDataType.Array)
            return null;
        var structure = data.Value as ApduStructure;
        var objs = structure?.Objects;
        if (objs == null)
            return null;

        List<DlmsDateTime> list = new List<DlmsDateTime>();
        foreach (var obj in objs)
        {
            var str = obj.Value as ApduStructure;
            // If any element is not a structure, the whole decode returns null instead of a
            // partial list.
            if (str == null)
                return null;
            // Time is read from position 0 and date from position 1. The encoder below writes them
            // in the same order, so any change must be made in both places.
            DlmsTime time = new DlmsTime(str.Objects[0].Value as byte[]);
            DlmsDate date = new DlmsDate(str.Objects[1].Value as byte[]);
            list.Add(new DlmsDateTime(date, time));
        }
        return list.ToArray();
    }

    public ApduObject Convert(DlmsDateTime[] values, DlmsManager manager)
    {
        List<ApduObject> objs = new List<ApduObject>();
        foreach (var value in values)
        {
            DlmsDate date = new DlmsDate(value);
            DlmsTime time = new DlmsTime(value);
            objs.Add(new ApduObject(DlmsDataType.Structure, new ApduStructure(new List<ApduObject>()
            {
                new ApduObject(DlmsDataType.OctetString, time.GetBytes().ToArray()),
                new ApduObject(DlmsDataType.OctetString, date.GetBytes().ToArray())
            })));
        }
        return new ApduObject(DlmsDataType.Array, new ApduStructure(objs));
    }

}
