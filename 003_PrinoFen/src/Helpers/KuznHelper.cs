/*
 * Splits a 64-byte key in half. GetEncKey returns the first 32 bytes and GetAuthKey the last 32.
 * Null or any other length gives null.
 */
using System.Linq;

namespace PrinoFen.Helpers;

public static class KuznHelper
{
    public static byte[]? GetAuthKey(this byte[]? data)
    {
        if (data == null || data.Length != 64)
        {
            return null;
        }

        return data.Skip(32).ToArray();
    }

    public static byte[]? GetEncKey(this byte[]? data)
    {
        if (data == null || data.Length != 64)
        {
            return null;
        }

        return data.Take(32).ToArray();
    }
}
