/*
 * Builds the bytes of a GET's selective access: a selector byte followed by its parameters as
 * A-XDR Data. Each subclass fixes the selector and builds its parameter structure in the base
 * constructor call. GetData only joins the two, and CosemAttributeDescriptor appends the result
 * after its 01 flag.
 */
using Dlms.Client.Types.Date;

namespace Dlms.Client.Apdu;

/// <summary>
/// Selective access of a GET: access selector and its parameters as A-XDR Data.
/// </summary>
public abstract class SelectiveAccessDescriptor
{
    private readonly byte _selector;
    private readonly ApduObject _parameters;

    protected SelectiveAccessDescriptor(byte selector, ApduObject parameters)
    {
        _selector = selector;
        _parameters = parameters;
    }

    public List<byte> GetData()
    {
        var data = new List<byte> { _selector };
        data.AddRange(_parameters.GetData());
        return data;
    }

    /// <summary>
    /// Wraps the given objects in a Structure value, copying the params array into a new list.
    /// </summary>
    protected static ApduObject Structure(params ApduObject[] objects)
    {
        return new ApduObject(DlmsDataType.Structure, new ApduStructure(objects.ToList()));
    }
}

/// <summary>
/// Range descriptor (selector 1) over the clock 0.0.1.0.0.255 attribute 2, all columns.
/// </summary>
public class SelectiveAccessDescriptorByRange : SelectiveAccessDescriptor
{
    /// <summary>
    /// The restricting object is class 8, instance 0.0.1.0.0.255, attribute 2, data index 0. The
    /// from and to bounds are the DlmsDateTime bytes sent as octet strings.
    /// </summary>
    public SelectiveAccessDescriptorByRange(DlmsDateTime from, DlmsDateTime to)
        : base(1, Structure(
            Structure(
                new ApduObject(DlmsDataType.LongUnsigned, ObjectType.Clock),
                new ApduObject(DlmsDataType.OctetString, new byte[] { 0, 0, 1, 0, 0, 255 }),
                new ApduObject(DlmsDataType.Int8, 2),
                new ApduObject(DlmsDataType.LongUnsigned, 0)),
            new ApduObject(DlmsDataType.OctetString, from.GetBytes()),
            new ApduObject(DlmsDataType.OctetString, to.GetBytes()),
            new ApduObject(DlmsDataType.Array, new ApduStructure(new List<ApduObject>()))))
    {
    }
}

/// <summary>
/// Entry descriptor (selector 2): rows from/to (1-based) and columns from/to (0 = up to the last).
/// </summary>
public class SelectiveAccessDescriptorByIndex : SelectiveAccessDescriptor
{
    /// <summary>
    /// With the defaults, for example (1, 10) asks for rows 1 to 10 with every column.
    /// </summary>
    public SelectiveAccessDescriptorByIndex(uint fromEntry, uint toEntry, uint fromSelectedValue = 1,
        uint toSelectedValue = 0)
        : base(2, Structure(
            new ApduObject(DlmsDataType.DoubleLongUnsigned, fromEntry),
            new ApduObject(DlmsDataType.DoubleLongUnsigned, toEntry),
            new ApduObject(DlmsDataType.LongUnsigned, fromSelectedValue),
            new ApduObject(DlmsDataType.LongUnsigned, toSelectedValue)))
    {
    }
}
