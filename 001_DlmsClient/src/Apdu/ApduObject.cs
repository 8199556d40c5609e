/*
 * Holds one A-XDR Data value and converts it between bytes and a typed CLR object in both
 * directions. The value constructor turns its input into the exact CLR type each tag expects, and
 * GetData's unboxing casts rely on that. Decoding takes bytes off the front of a shared list, so
 * arrays and structures recurse element by element and the caller can go on reading after the
 * value. Encoding mirrors decoding: tag byte, then a length or count where the type has one, then
 * fixed-size numbers big-endian through AddNumber.
 */
using Dlms.Client.DlmsCommands;
using Dlms.Client.Extensions;

namespace Dlms.Client.Apdu;

/// <summary>
/// One A-XDR Data value: the type tag and the boxed CLR value (byte[] for strings, dates and
/// times, ApduStructure for arrays and structures, the matching number type otherwise).
/// </summary>
public class ApduObject
{
    public DlmsDataType DataType { get; }

    public object? Value { get; }

    /// <summary>
    /// The value is converted to the CLR type of the data type, so enum members and other number
    /// types are accepted.
    /// </summary>
    public ApduObject(DlmsDataType type, object? value = null)
    {
        DataType = type;
        // Each arm stores the type GetData unboxes, e.g. int 5 for LongUnsigned becomes ushort 5;
        // Convert throws OverflowException if it does not fit (300 for Unsigned) and turns null
        // into 0 or false. Other tags keep the value, but a byte sequence that is not a byte[] (a
        // List<byte>) becomes one, since GetData casts those values to byte[].
        Value = type switch
        {
            DlmsDataType.None => null,
            DlmsDataType.Array or DlmsDataType.Structure => (ApduStructure)value!,
            DlmsDataType.Boolean => Convert.ToBoolean(value),
            DlmsDataType.Int8 => Convert.ToSByte(value),
            DlmsDataType.Long => Convert.ToInt16(value),
            DlmsDataType.Unsigned or DlmsDataType.Enum or DlmsDataType.Bcd => Convert.ToByte(value),
            DlmsDataType.LongUnsigned => Convert.ToUInt16(value),
            DlmsDataType.DoubleLong => Convert.ToInt32(value),
            DlmsDataType.DoubleLongUnsigned => Convert.ToUInt32(value),
            DlmsDataType.Int64 => Convert.ToInt64(value),
            DlmsDataType.UInt64 => Convert.ToUInt64(value),
            DlmsDataType.Float32 => Convert.ToSingle(value),
            DlmsDataType.Float64 => Convert.ToDouble(value),
            _ => value is IEnumerable<byte> bytes and not byte[] ? bytes.ToArray() : value,
        };
    }

    /// <summary>
    /// Decodes one value from the front of the list and removes its bytes, so the list then
    /// starts at whatever follows.
    /// </summary>
    public ApduObject(IList<byte> data)
    {
        // The cast does not check the tag, so an unknown value reaches the default case and
        // throws.
        DataType = (DlmsDataType)data.Pop();
        switch (DataType)
        {
            case DlmsDataType.None:
                break;
            case DlmsDataType.Array:
            case DlmsDataType.Structure:
                {
                    // Each element removes its own bytes from the same list, so reading count
                    // elements in order leaves the list just past the last one.
                    var count = data.GetObjectCount();
                    var objects = new List<ApduObject>(count);
                    for (int i = 0; i < count; i++)
                    {
                        objects.Add(new ApduObject(data));
                    }
                    Value = new ApduStructure(objects);
                    break;
                }
            case DlmsDataType.Boolean:
                // Any nonzero byte decodes as true; GetData writes back 1.
                Value = data.Pop() != 0;
                break;
            // A bit count of 10 takes (10 + 7) / 8 = 2 bytes; only the bytes are kept, not the bit
            // count.
            case DlmsDataType.BitString:
                // The length counts bits; the bytes holding them follow.
                Value = data.Pop((data.GetObjectCount() + 7) / 8);
                break;
            case DlmsDataType.OctetString:
            case DlmsDataType.VisibleString:
            case DlmsDataType.Utf8String:
                Value = data.Pop(data.GetObjectCount());
                break;
            case DlmsDataType.Unsigned:
            case DlmsDataType.Enum:
            case DlmsDataType.Bcd:
                Value = data.Pop();
                break;
            case DlmsDataType.Int8:
                // The byte is reinterpreted, so 0xFE becomes -2.
                Value = (sbyte)data.Pop();
                break;
            case DlmsDataType.Long:
                Value = data.PopInt16();
                break;
            case DlmsDataType.LongUnsigned:
                Value = data.PopUInt16();
                break;
            case DlmsDataType.DoubleLong:
                // The 32 bits are reinterpreted as signed, e.g. 0xFFFFFFFE gives -2.
                Value = (int)data.PopUInt32();
                break;
            case DlmsDataType.DoubleLongUnsigned:
                Value = data.PopUInt32();
                break;
            case DlmsDataType.Int64:
                Value = (long)data.PopUInt64();
                break;
            case DlmsDataType.UInt64:
                Value = data.PopUInt64();
                break;
            case DlmsDataType.Float32:
                // The 32 bits are an IEEE 754 single, e.g. 0x3F800000 gives 1.0f.
                Value = BitConverter.UInt32BitsToSingle(data.PopUInt32());
                break;
            case DlmsDataType.Float64:
                Value = BitConverter.UInt64BitsToDouble(data.PopUInt64());
                break;
            case DlmsDataType.DateTime:
                // Date and time types have a fixed size and no length: 12 bytes for date-time, 5
                // for date, 4 for time.
                Value = data.Pop(12);
                break;
            case DlmsDataType.Date:
                Value = data.Pop(5);
                break;
            case DlmsDataType.Time:
                Value = data.Pop(4);
                break;
            default:
                throw new NotImplementedException($"Data type {DataType} is not supported.");
        }
    }

    /// <summary>
    /// A-XDR encoding with the type tag. Strings get a length, arrays and structures an element
    /// count; fixed-size types are written bare.
    /// </summary>
    public List<byte> GetData()
    {
        // The tag comes first for every type; None is that byte alone.
        var data = new List<byte> { (byte)DataType };
        switch (DataType)
        {
            case DlmsDataType.None:
                break;
            case DlmsDataType.Array:
            case DlmsDataType.Structure:
                {
                    var structure = (ApduStructure)Value!;
                    // The count precedes the elements, and each element writes its own tag.
                    HdlcDataHelper.AddLength(data, structure.Count);
                    foreach (var item in structure.Objects)
                    {
                        data.AddRange(item.GetData());
                    }
                    break;
                }
            case DlmsDataType.Boolean:
                data.Add((bool)Value! ? (byte)1 : (byte)0);
                break;
            case DlmsDataType.BitString:
                {
                    var bits = (byte[])Value!;
                    // The length counts bits, so 2 stored bytes are written as 16.
                    HdlcDataHelper.AddLength(data, bits.Length * 8);
                    data.AddRange(bits);
                    break;
                }
            case DlmsDataType.OctetString:
            case DlmsDataType.VisibleString:
            case DlmsDataType.Utf8String:
                {
                    var bytes = (byte[])Value!;
                    HdlcDataHelper.AddLength(data, bytes.Length);
                    data.AddRange(bytes);
                    break;
                }
            case DlmsDataType.DateTime:
            case DlmsDataType.Date:
            case DlmsDataType.Time:
                // Written without length, so the array must hold the 12, 5 or 4 bytes the decoder
                // reads.
                data.AddRange((byte[])Value!);
                break;
            case DlmsDataType.Unsigned:
            case DlmsDataType.Enum:
            case DlmsDataType.Bcd:
                data.Add((byte)Value!);
                break;
            case DlmsDataType.Int8:
                // Unboxing needs the exact type the constructor stored; sbyte -2 is written as
                // 0xFE.
                data.Add((byte)(sbyte)Value!);
                break;
            case DlmsDataType.Long:
                // Sign extension leaves the low two bytes as two's complement, so -2 is written FF
                // FE.
                AddNumber(data, (ulong)(short)Value!, 2);
                break;
            case DlmsDataType.LongUnsigned:
                AddNumber(data, (ushort)Value!, 2);
                break;
            case DlmsDataType.DoubleLong:
                AddNumber(data, (ulong)(int)Value!, 4);
                break;
            case DlmsDataType.DoubleLongUnsigned:
                AddNumber(data, (uint)Value!, 4);
                break;
            case DlmsDataType.Int64:
                AddNumber(data, (ulong)(long)Value!, 8);
                break;
            case DlmsDataType.UInt64:
                AddNumber(data, (ulong)Value!, 8);
                break;
            case DlmsDataType.Float32:
                // Raw IEEE 754 bits: 1.0f gives 3F 80 00 00.
                AddNumber(data, BitConverter.SingleToUInt32Bits((float)Value!), 4);
                break;
            case DlmsDataType.Float64:
                AddNumber(data, BitConverter.DoubleToUInt64Bits((double)Value!), 8);
                break;
            default:
                throw new NotImplementedException($"Data type {DataType} is not supported.");
        }
        return data;
    }

    /// <summary>
    /// Appends the low size bytes of value, big-endian.
    /// </summary>
    private static void AddNumber(List<byte> data, ulong value, int size)
    {
        // From the top byte down: size 2 and 0x1234 give 0x12 then 0x34; bytes above size are
        // dropped.
        for (int shift = (size - 1) * 8; shift >= 0; shift -= 8)
        {
            data.Add((byte)(value >> shift));
        }
    }
}
