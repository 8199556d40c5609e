/*
 * Encrypts and decrypts in counter mode over GostKuznechik. Each block of input is XORed with the
 * cipher's encryption of the current counter, and the counter then increments. The counter lives
 * in the instance and keeps advancing across calls, so decrypting needs a fresh instance built
 * with the same IV and key.
 */
namespace Dlms.Client.KuznCtr;

public class KuznechikCTR
{
    private byte[] _counter;
    private readonly GostKuznechik _kuznechik;

    public KuznechikCTR(byte[] init_vect, byte[] key)
    {
        _kuznechik = new GostKuznechik(key);
        // Copying through a list means later changes to the caller's IV array do not reach the
        // counter.
        var l = new List<byte>(init_vect);
        _counter = l.ToArray();
    }

    /// <summary>
    /// Adds one as a big-endian integer and changes ctr in place, carrying through v &gt;&gt; 8;
    /// for example …00 FF becomes …01 00, and an all-FF counter wraps to all zeros.
    /// </summary>
    private byte[] IncCTR(byte[] ctr)
    {
        var v = 0;
        var one = new byte[_kuznechik.BlockSize];
        one[_kuznechik.BlockSize - 1] = 1;
        for (var i = _kuznechik.BlockSize - 1; i >= 0; i--)
        {
            v = ctr[i] + one[i] + (v >> 8);
            ctr[i] = (byte)(v & 0xff);
        }

        return ctr;
    }

    public byte[] Counter => _counter;

    private byte[] GetBlock(byte[] data, int countBlock)
    {
        var offset = _kuznechik.BlockSize * countBlock;
        // The size always works out to one block size, because the countBlock terms cancel.
        var size = _kuznechik.BlockSize + _kuznechik.BlockSize * countBlock - offset;
        var block = new byte[size];
        Array.Copy(data, offset, block, 0, size);
        return block;
    }

    private int GetNumBlock(byte[] data)
    {
        return data.Length / _kuznechik.BlockSize;
    }

    public byte[] Encrypt(byte[] data)
    {
        var result = new List<byte>();

        data = data.ToArray();
        for (var i = 0; i < _kuznechik.NumBlock(data); i++)
        {
            var keyStream = _kuznechik.Encrypt(_counter);
            _counter = IncCTR(_counter);

            result.AddRange(Utils.AddXor(GetBlock(data, i), keyStream));
        }

        // A trailing partial block still uses a full keystream block; AddXor trims the result to
        // the partial length, so output length equals input length.
        if (data.Length % _kuznechik.BlockSize != 0)
        {
            var keyStream = _kuznechik.Encrypt(_counter);
            _counter = IncCTR(_counter);

            var offset = _kuznechik.BlockSize * GetNumBlock(data);
            var size = data.Length - offset;
            var block = new byte[size];
            Array.Copy(data, offset, block, 0, size);
            result.AddRange(Utils.AddXor(block, keyStream));
        }

        return result.ToArray();
    }

    /// <summary>
    /// CTR is symmetric: XORing with the same keystream again restores the plaintext.
    /// </summary>
    public byte[] Decrypt(byte[] data)
    {
        return Encrypt(data.ToArray());
    }
}
