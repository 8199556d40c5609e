using System.Security.Cryptography;

namespace Dlms.Client.AesGcm;

public static class ChipperingStream
{
    /// <summary>
    /// Compares two tags in constant time. A null tag never matches.
    /// </summary>
    public static bool TagsEquals(byte[]? a, byte[]? b)
    {
        if (a == null || b == null)
            return false;

        return CryptographicOperations.FixedTimeEquals(a, b);
    }
}
