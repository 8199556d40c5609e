/*
 * Wraps a 16- or 32-byte key under a 16- or 32-byte key-encrypting key using AES in ECB mode. The
 * output starts with an 8-byte integrity register set to a fixed value, followed by the data split
 * into 64-bit blocks. Six passes each encrypt the register with one block at a time, XOR a running
 * counter into the register, and write both halves back.
 */
using System;
using System.Security.Cryptography;

namespace Dlms.Client
{
    /// <summary>
    /// https://datatracker.ietf.org/doc/html/rfc3394
    /// </summary>
    public class AesKeyWrapping
    {
        /// <summary>
        /// Fixed 8-byte value that seeds the integrity register held in the first 8 bytes of the
        /// output.
        /// </summary>
        private static readonly byte[] IV = new byte[] { 0xA6, 0xA6, 0xA6, 0xA6, 0xA6, 0xA6, 0xA6, 0xA6 };

        /// <param name="kek"> 16 or 32 byte key encrypting key</param>
        /// <param name="data"> 16 or 32 byte plain text data</param>
        public static byte[] Encrypt(byte[] kek, byte[] data)
        {
            // A null key and a key of the wrong length both raise the same exception type.
            if (kek == null || (kek.Length != 16 && kek.Length != 32))
            {
                throw new ArgumentNullException("Invalid Key Encrypting Key");
            }

            if (data == null || (data.Length != 16 && data.Length != 32))
            {
                throw new ArgumentNullException("Invalid data.");
            }

            // Number of 64-bit blocks: 2 for 16 bytes of data, 4 for 32.
            int n = data.Length / 8;

            // Holds the register followed by the n data blocks, so 16 bytes of data give a 24-byte
            // result.
            byte[] masBlock = new byte[data.Length + IV.Length];

            Array.Copy(IV, 0, masBlock, 0, IV.Length);
            Array.Copy(data, 0, masBlock, IV.Length, data.Length);

            // One 16-byte AES block made of the current register followed by the block being
            // processed.
            byte[] tempBlock = new byte[8 + IV.Length];

            using (Aes aes = Aes.Create())
            {
                // With ECB and no padding, each TransformBlock call encrypts exactly this single
                // 16-byte block on its own.
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = kek;
                ICryptoTransform cryptoTransform = aes.CreateEncryptor();

                for (int j = 0; j != 6; j++)
                {
                    for (int i = 1; i <= n; i++)
                    {
                        Array.Copy(masBlock, 0, tempBlock, 0, IV.Length);

                        Array.Copy(masBlock, 8 * i, tempBlock, IV.Length, 8);

                        cryptoTransform.TransformBlock(tempBlock, 0, tempBlock.Length, tempBlock, 0);

                        // The counter is XORed big-endian into the register's last bytes. For
                        // example, with n=2, j=1, i=2 the counter is 4 and 0x04 goes into byte 7.
                        // The largest value (24, for 32-byte data) fits in one byte.
                        int ix = n * j + i;
                        int point = 1;

                        while (ix != 0x0) {
                            byte bIndx = (byte)ix;
                            tempBlock[IV.Length - point] ^= bIndx;
                            ix >>= 8;
                            point++;
                        }

                        // The first 8 bytes of the cipher output become the new register, and the
                        // last 8 bytes replace block i.
                        Array.Copy(tempBlock, 0, masBlock, 0, 8);
                        Array.Copy(tempBlock, 8, masBlock, 8 * i, 8);


                    }
                }

                return masBlock;
            }
        }
    }
}
