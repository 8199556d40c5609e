namespace Dlms.Client.Extensions;

public static class ArrayExtensions
{
    /// <summary>
    /// Logical name as dotted decimal, e.g. {1,0,1,8,0,255} gives "1.0.1.8.0.255".
    /// </summary>
    public static string ParseObis(this byte[] obis)
    {
        return string.Join(".", obis);
    }

    /// <summary>
    /// Index of the first element from startIndex on that matches, or null if none does.
    /// </summary>
    public static int? FindIndex<T>(this T[] array, int startIndex, Func<T, bool> match)
    {
        for (int i = startIndex; i < array.Length; i++)
        {
            if (match(array[i]))
            {
                return i;
            }
        }
        return null;
    }
}
