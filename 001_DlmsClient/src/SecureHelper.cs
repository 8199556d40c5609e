/*
 * Builds the client's side of a challenge-based login: a random 16-byte challenge, and the reply
 * to a challenge under one of three mechanisms. For High, the data is zero-padded, each 16-byte
 * block is encrypted with GXAes128 using the secret as key, and only the first block is returned.
 * For HighGMAC and HighCMAC, a security byte and the invocation counter are placed before the
 * output of the session cipher. Any other mechanism throws NotSupportedException.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.Common.Security;
using System;
using Dlms.Client.DlmsCommands;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Dlms.Client
{
    public static class SecureHelper
    {
        /// <summary>
        /// Each of the 16 bytes is drawn on its own by RandomNumberGenerator.GetInt32(122), so
        /// every byte lies between 0 and 121.
        /// </summary>
        public static byte[] GenerateChallenge()
        {
            int len = 16;
            byte[] tmp = new byte[len];
            for (int i = 0; i != len; ++i)
            {
                tmp[i] = (byte)RandomNumberGenerator.GetInt32(122);
            }
            return tmp;
        }

        public static byte[] Secure(
            SecurityMechanism securityMechanism,
            uint ic,
            byte[] data,
            byte[] secret,
            DlmsSession session)
        {
            if (securityMechanism == SecurityMechanism.High)
            {
                int length = data.Length;

                // Rounds the buffer size up to a whole number of 16-byte AES blocks, e.g. a
                // 20-byte challenge gives 32. The size comes from the data, so it always fits.
                if (length % 16 != 0)
                {
                    length += (16 - (data.Length % 16));
                }

                byte[] datab = new byte[length];
                // The key buffer is fixed at 16 bytes. A shorter secret is zero-filled at the end,
                // and a longer one makes CopyTo throw ArgumentException.
                byte[] keyb = new byte[16];
                byte[] tmp = new byte[16];
                // The padding bytes stay zero because new arrays start zeroed.
                data.CopyTo(datab, 0);
                secret.CopyTo(keyb, 0);
                // Each block is encrypted on its own with the same key. tmp serves as a scratch
                // block, and its result is written back in place.
                for (int pos = 0; pos < datab.Length; pos += 16)
                {
                    System.Buffer.BlockCopy(datab, pos, tmp, 0, 16);
                    GXAes128.Encrypt(tmp, keyb);
                    System.Buffer.BlockCopy(tmp, 0, datab, pos, 16);
                }
                // Only the first 16 bytes are returned, so blocks after the first have no effect
                // on the result.
                System.Buffer.BlockCopy(datab, 0, tmp, 0, 16);
                return tmp;
            }
            if (securityMechanism == SecurityMechanism.HighGMAC)
            {
                AesGcmParameter p = new AesGcmParameter(
                    0,
                    SecurityType.Authentication,
                    ic,
                    secret,
                    session.Cipher.BlockCipherKey,
                    session.Cipher.AuthenticationKey,
                    session.Cipher.Suite)
                {
                    Type = CountType.Tag
                };
                // The reply starts with the security type OR-ed with the suite, then the 4-byte
                // invocation counter, then the tag computed over data.
                List<byte> challange = new List<byte>
                {
                    (byte)((byte)p.Security | (byte)p.SecuritySuite)
                };
                HdlcDataHelper.AddUint32ValueWithoutSize(challange, (uint)p.InvocationCounter);
                challange.AddRange(session.Cipher.Chippering.Encrypt(p, data));
                return challange.ToArray();
            }

            if (securityMechanism == SecurityMechanism.HighCMAC)
            {
                AesGcmParameter p = new AesGcmParameter(
                    0,
                    SecurityType.Authentication,
                    ic,
                    secret,
                    session.Cipher.BlockCipherKey,
                    session.Cipher.AuthenticationKey,
                    session.Cipher.Suite)
                {
                    Type = CountType.Tag,
                };
                // Same parameters and reply layout as the HighGMAC branch. The two branches differ
                // only in which mechanism selects them.
                List<byte> challange = new List<byte>
                {
                    (byte)((byte)p.Security | (byte)p.SecuritySuite),
                };
                HdlcDataHelper.AddUint32ValueWithoutSize(challange, (uint)p.InvocationCounter);
                challange.AddRange(session.Cipher.Chippering.Encrypt(p, data));
                return challange.ToArray();
            }
            // Reached for every other SecurityMechanism value.
            throw new NotSupportedException();
        }
    }
}
