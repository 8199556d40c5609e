namespace Dlms.Client.KuznCtr;

/*
    Вычисление имитовставки
 */

// Аутентификация сообщения при помощи имитовставки KMAC_MASTER_KEY(pt), 
// которая вычисляется по алгоритму CMAC, регламентированному ГОСТ Р 34.13–2015

public static class KuznechikCMAC
{
    /// <summary>
    /// Kuznechik works on 128-bit blocks, so every buffer and subkey here is 16 bytes.
    /// </summary>
    private const int BlockSize = 16;

    /// <summary>
    /// Returns the first takeBytes bytes of the final CMAC block; the default 12 gives a truncated
    /// tag, key wrapping asks for all 16.
    /// </summary>
    public static byte[] ComputeCmac(byte[] key, byte[] message, byte takeBytes = 12)
    {
        // Generate subkeys: K1 and K2
        var k = EncryptBlock(key, new byte[BlockSize]);
        // K1 is the shifted encryption of the zero block and K2 is K1 shifted again, each folding
        // in 0x87 when the top bit was set.
        var k1 = GenerateSubkey(k);
        var k2 = GenerateSubkey(k1);

        // Ceiling division, for example 20 bytes gives 2 blocks and 32 bytes gives 2 blocks.
        var blocksNumber = (message.Length + BlockSize - 1) / BlockSize; // number of blocks in message
        var lastBlockComplete = message.Length != 0 &&
                                message.Length % BlockSize == 0; // boolean, is last block of message complete
        var xorCopy = new byte[BlockSize]; // buffer for last block

        // An empty message is handled as one incomplete block, so it pads to 0x80 followed by
        // zeros.
        if (blocksNumber == 0)
        {
            blocksNumber = 1;
            lastBlockComplete = false;
        }

        var lastBlockSize = BlockSize;

        if (lastBlockComplete)
        {
            // message length is multiple of block size
            Array.Copy(message, (blocksNumber - 1) * BlockSize, xorCopy, 0, BlockSize);
            xorCopy = XorBlocks(xorCopy, k1);
        }
        else
        {
            // pad the last incomplete block with 0s and xor with K2
            lastBlockSize = message.Length % BlockSize;
            var temp = new byte[BlockSize];
            if (message.Length != 0)
                // if message has zero length just pad
                Array.Copy(message, (blocksNumber - 1) * BlockSize, temp, 0, lastBlockSize);
            // The 0x80 marker goes right after the data, so lastBlockSize must stay below 16,
            // which holds because this branch only runs for incomplete blocks.
            temp[lastBlockSize] = 0x80;

            // Xor with k2
            xorCopy = XorBlocks(temp, k2);
        }

        // Encrypt all except the last block
        var curConstVal = new byte[BlockSize];
        var prevConstVal = new byte[BlockSize];
        // Chains every block but the last through the cipher, starting from an all-zero state.
        for (var i = 0; i < blocksNumber - 1; i++)
        {
            var temp = new byte[BlockSize];
            Array.Copy(message, i * BlockSize, temp, 0, BlockSize);
            prevConstVal = XorBlocks(curConstVal, temp);
            curConstVal = EncryptBlock(key, prevConstVal);
        }

        // The last block, already masked with K1 or K2, is chained in and encrypted once more to
        // give the tag.
        prevConstVal = XorBlocks(curConstVal, xorCopy);
        var encrypted = EncryptBlock(key, prevConstVal);
        // encrypt last block
        return encrypted.Take(takeBytes).ToArray();
    }

    private static byte[] EncryptBlock(byte[] key, byte[] block)
    {
        var kuznec = new GostKuznechik(key);
        return kuznec.Encrypt(block);
    }

    private static byte[] GenerateSubkey(byte[] key)
    {
        var tmp = LeftShiftOneBit(key);
        // If the top bit is shifted out, XOR the last byte with 0x87, the reduction constant for
        // 128-bit blocks.
        if ((key[0] & 0x80) != 0)
            tmp[15] ^= 0x87;

        return tmp;
    }

    private static byte[] XorBlocks(byte[] a, byte[] b)
    {
        var ret = new byte[BlockSize];
        for (var i = 0; i < BlockSize; i++)
            ret[i] = (byte)(a[i] ^ b[i]);

        return ret;
    }

    private static byte[] LeftShiftOneBit(byte[] input)
    {
        var result = new byte[BlockSize];
        byte carry = 0;
        // Goes from the last byte to the first so each byte's top bit carries into the byte before
        // it.
        for (var i = 15; i >= 0; i--)
        {
            var tmp = input[i];
            result[i] = (byte)((tmp << 1) | carry);
            carry = (tmp & 0x80) != 0 ? (byte)0x01 : (byte)0x00;
        }

        return result;
    }
}
