namespace Dlms.Client.KuznCtr;

/// <summary>
/// GOST R 34.12-2015 "Kuznyechik" block cipher (RFC 7801): 16-byte block, 32-byte key, ten round
/// keys. Only encryption is provided, since the CTR and CMAC modes built on it need nothing else.
/// Byte 0 of a block is the most significant byte a15 of the standard.
/// </summary>
public class GostKuznechik
{
    private const int Size = 16;

    /// <summary>
    /// The substitution pi of the standard.
    /// </summary>
    private static readonly byte[] Pi =
    {
        252, 238, 221, 17, 207, 110, 49, 22, 251, 196, 250, 218, 35, 197, 4, 77,
        233, 119, 240, 219, 147, 46, 153, 186, 23, 54, 241, 187, 20, 205, 95, 193,
        249, 24, 101, 90, 226, 92, 239, 33, 129, 28, 60, 66, 139, 1, 142, 79,
        5, 132, 2, 174, 227, 106, 143, 160, 6, 11, 237, 152, 127, 212, 211, 31,
        235, 52, 44, 81, 234, 200, 72, 171, 242, 42, 104, 162, 253, 58, 206, 204,
        181, 112, 14, 86, 8, 12, 118, 18, 191, 114, 19, 71, 156, 183, 93, 135,
        21, 161, 150, 41, 16, 123, 154, 199, 243, 145, 120, 111, 157, 158, 178, 177,
        50, 117, 25, 61, 255, 53, 138, 126, 109, 84, 198, 128, 195, 189, 13, 87,
        223, 245, 36, 169, 62, 168, 67, 201, 215, 121, 214, 246, 124, 34, 185, 3,
        224, 15, 236, 222, 122, 148, 176, 188, 220, 232, 40, 80, 78, 51, 10, 74,
        167, 151, 96, 115, 30, 0, 98, 68, 26, 184, 56, 130, 100, 159, 38, 65,
        173, 69, 70, 146, 39, 94, 85, 47, 140, 163, 165, 125, 105, 213, 149, 59,
        7, 88, 179, 64, 134, 172, 29, 247, 48, 55, 107, 228, 136, 217, 231, 137,
        225, 27, 131, 73, 76, 63, 248, 254, 141, 83, 170, 144, 202, 216, 133, 97,
        32, 113, 103, 164, 45, 43, 9, 91, 203, 155, 37, 208, 190, 229, 108, 82,
        89, 166, 116, 210, 230, 244, 180, 192, 209, 102, 175, 194, 57, 75, 99, 182,
    };

    /// <summary>
    /// Coefficients of the linear function l for a15 (byte 0) down to a0 (byte 15).
    /// </summary>
    private static readonly byte[] LinearCoefficients =
        { 148, 32, 133, 16, 194, 192, 1, 251, 1, 192, 194, 16, 133, 32, 148, 1 };

    /// <summary>
    /// LS[i][b] is L applied to the block holding pi(b) at byte i and zeros elsewhere. L is linear,
    /// so L(S(a)) is the XOR of LS[i][a[i]] over the 16 bytes.
    /// </summary>
    private static readonly byte[][][] LS = BuildLsTable();

    private readonly byte[][] _roundKeys = new byte[10][];

    public GostKuznechik(byte[] key)
    {
        if (key.Length != 32)
            throw new ArgumentException("Kuznyechik needs a 32-byte key.", nameof(key));

        var k1 = key.Take(Size).ToArray();
        var k2 = key.Skip(Size).ToArray();
        _roundKeys[0] = k1;
        _roundKeys[1] = k2;

        // Each pair of round keys comes from the previous pair through eight Feistel steps
        // F[C](a1, a0) = (LSX[C](a1) xor a0, a1), with the constants C_i = L(i).
        for (var pair = 1; pair < 5; pair++)
        {
            for (var step = 1; step <= 8; step++)
            {
                var constant = new byte[Size];
                constant[Size - 1] = (byte)(8 * (pair - 1) + step);
                Linear(constant);

                var next = Xor(LinearSubstitution(Xor(k1, constant)), k2);
                k2 = k1;
                k1 = next;
            }
            _roundKeys[2 * pair] = k1;
            _roundKeys[2 * pair + 1] = k2;
        }
    }

    public int BlockSize => Size;

    /// <summary>
    /// Number of whole blocks in data; a trailing partial block is not counted.
    /// </summary>
    public int NumBlock(byte[] data)
    {
        return data.Length / Size;
    }

    /// <summary>
    /// Encrypts one 16-byte block into a new array; the input is left unchanged.
    /// </summary>
    public byte[] Encrypt(byte[] block)
    {
        var state = block.Take(Size).ToArray();
        for (var i = 0; i < 9; i++)
            state = LinearSubstitution(Xor(state, _roundKeys[i]));

        return Xor(state, _roundKeys[9]);
    }

    private static byte[] LinearSubstitution(byte[] a)
    {
        var res = new byte[Size];
        for (var i = 0; i < Size; i++)
        {
            var row = LS[i][a[i]];
            for (var j = 0; j < Size; j++)
                res[j] ^= row[j];
        }
        return res;
    }

    private static byte[] Xor(byte[] a, byte[] b)
    {
        var res = new byte[Size];
        for (var i = 0; i < Size; i++)
            res[i] = (byte)(a[i] ^ b[i]);
        return res;
    }

    /// <summary>
    /// L = R applied 16 times, in place. R puts l(a15..a0) in front and drops a0.
    /// </summary>
    private static void Linear(byte[] a)
    {
        for (var round = 0; round < Size; round++)
        {
            byte l = 0;
            for (var i = 0; i < Size; i++)
                l ^= Multiply(a[i], LinearCoefficients[i]);

            Array.Copy(a, 0, a, 1, Size - 1);
            a[0] = l;
        }
    }

    /// <summary>
    /// Product in GF(2^8) modulo x^8 + x^7 + x^6 + x + 1.
    /// </summary>
    private static byte Multiply(byte a, byte b)
    {
        int x = a;
        var res = 0;
        while (b != 0)
        {
            if ((b & 1) != 0)
                res ^= x;
            x <<= 1;
            if ((x & 0x100) != 0)
                x ^= 0x1C3;
            b >>= 1;
        }
        return (byte)res;
    }

    private static byte[][][] BuildLsTable()
    {
        var table = new byte[Size][][];
        for (var i = 0; i < Size; i++)
        {
            table[i] = new byte[256][];
            for (var b = 0; b < 256; b++)
            {
                var block = new byte[Size];
                block[i] = Pi[b];
                Linear(block);
                table[i][b] = block;
            }
        }
        return table;
    }
}
