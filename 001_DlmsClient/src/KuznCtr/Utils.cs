/*
 * Holds a byte-wise XOR helper used to combine data with keystream blocks.
 */
namespace Dlms.Client.KuznCtr;

public static class Utils
{
    public static byte[] AddXor(byte[] a, byte[] b)
    {
        // Output length is the shorter input's length; for example, 5 data bytes against 16
        // keystream bytes give 5 bytes.
        var l = Math.Min(a.Length, b.Length);
        var result = new byte[l];
        for (var i = 0; i < l; i++) result[i] = (byte)(a[i] ^ b[i]);
        return result;
    }
}
