namespace Dlms.Client.DlmsCommands;

/// <summary>
/// Big-endian values and A-XDR lengths appended to a byte list.
/// </summary>
public static class HdlcDataHelper
{
    public static void AddUint16ValueWithoutSize(this List<byte> data, ushort value)
    {
        data.Add((byte)(value >> 8));
        data.Add((byte)value);
    }

    public static void AddInt16ValueWithoutSize(this List<byte> data, short value)
    {
        data.AddUint16ValueWithoutSize((ushort)value);
    }

    public static void AddUint32ValueWithoutSize(this List<byte> data, uint value)
    {
        data.Add((byte)(value >> 24));
        data.Add((byte)(value >> 16));
        data.Add((byte)(value >> 8));
        data.Add((byte)value);
    }

    /// <summary>
    /// A-XDR length: one byte below 0x80, otherwise 0x81, 0x82 or 0x84 followed by the value.
    /// </summary>
    public static void AddLength(List<byte> data, int length)
    {
        if (length < 0x80)
        {
            data.Add((byte)length);
        }
        else if (length <= 0xFF)
        {
            data.Add(0x81);
            data.Add((byte)length);
        }
        else if (length <= 0xFFFF)
        {
            data.Add(0x82);
            data.AddUint16ValueWithoutSize((ushort)length);
        }
        else
        {
            data.Add(0x84);
            data.AddUint32ValueWithoutSize((uint)length);
        }
    }
}
