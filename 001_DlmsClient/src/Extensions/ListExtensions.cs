namespace Dlms.Client.Extensions;

/// <summary>
/// Reads a byte stream held in a list: the first element is the next byte, multi-byte numbers are
/// big-endian, and every read removes what it returns.
/// </summary>
public static class ListExtensions
{
    public static T Pop<T>(this IList<T> list)
    {
        var item = list[0];
        list.RemoveAt(0);
        return item;
    }

    public static T[] Pop<T>(this IList<T> list, int count)
    {
        var items = new T[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = list[i];
        }
        list.RemoveRange(0, count);
        return items;
    }

    public static T PopLast<T>(this IList<T> list)
    {
        var index = list.Count - 1;
        var item = list[index];
        list.RemoveAt(index);
        return item;
    }

    public static ushort PopUInt16(this IList<byte> list)
    {
        return (ushort)PopNumber(list, 2);
    }

    public static short PopInt16(this IList<byte> list)
    {
        return (short)PopNumber(list, 2);
    }

    public static uint PopUInt32(this IList<byte> list)
    {
        return (uint)PopNumber(list, 4);
    }

    public static ulong PopUInt64(this IList<byte> list)
    {
        return PopNumber(list, 8);
    }

    /// <summary>
    /// Takes the last two bytes, e.g. a frame check sequence before the closing flag.
    /// </summary>
    public static ushort PopLastUInt16(this IList<byte> list)
    {
        var low = list.PopLast();
        var high = list.PopLast();
        return (ushort)((high << 8) | low);
    }

    /// <summary>
    /// Reads an A-XDR length: one byte below 0x80, otherwise 0x8n followed by n length bytes.
    /// </summary>
    public static int GetObjectCount(this IList<byte> list)
    {
        var first = list.Pop();
        if (first < 0x80)
        {
            return first;
        }
        return (int)PopNumber(list, first & 0x7F);
    }

    /// <summary>
    /// Removes count elements starting at index; List&lt;T&gt; uses its own RemoveRange.
    /// </summary>
    public static void RemoveRange<T>(this IList<T> list, int index, int count)
    {
        if (list is List<T> l)
        {
            l.RemoveRange(index, count);
            return;
        }
        for (int i = 0; i < count; i++)
        {
            list.RemoveAt(index);
        }
    }

    private static ulong PopNumber(IList<byte> list, int size)
    {
        ulong value = 0;
        for (int i = 0; i < size; i++)
        {
            value = (value << 8) | list.Pop();
        }
        return value;
    }
}
