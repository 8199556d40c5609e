/*
 * Provides the shared DLMS ciphering groundwork for concrete encryptors. GetNonse builds the
 * 12-byte AES-GCM initialization vector from a system title and an invocation counter. BaseDecrypt
 * parses the header of ciphered data and writes the fields it finds into the caller's
 * AesGcmParameter. It returns those fields, together with the bytes still left in the input, in a
 * BaseDecryptResult. Encrypt and Decrypt are left to subclasses, whose Decrypt shares
 * BaseDecrypt's signature.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dlms.Client.Common.Security
{
    public abstract class BaseChippering
    {
        /// <summary>
        /// The result is the system title followed by the counter. An 8-byte title fills bytes 0 to
        /// 7 and the counter fills bytes 8 to 11. Reverse turns the little-endian bytes
        /// BitConverter returns on little-endian hosts into big-endian, so counter 1 becomes 00 00
        /// 00 01. A title longer than 12 bytes makes CopyTo throw.
        /// </summary>
        public static byte[] GetNonse(uint invocationCounter, byte[] systemTitle)
        {
            var initializationVector = new byte[12];
            systemTitle.CopyTo(initializationVector, 0);

            var fi = BitConverter.GetBytes(invocationCounter)
                .Reverse()
                .ToArray();

            fi.CopyTo(initializationVector, 8);
            return initializationVector;
        }

        /// <summary>
        /// Carries the header fields BaseDecrypt parsed. Its setters are internal, so only code in
        /// this assembly fills them.
        /// </summary>
        protected class BaseDecryptResult
        {
            public SecuritySuite SecuritySuite { get; internal set; }

            public SecurityType SecurityType { get; internal set; }

            public ulong TransactionId { get; internal set; }

            public uint InvocationCounter { get; internal set; }

            public CommandTag? Cmd { get; internal set; }

            public List<byte> Data { get; internal set; }

            public AesGcmParameter P { get; internal set; }
        }

        /// <summary>
        /// Parses the header by popping fields off the caller's list, so the list is consumed, and
        /// writes them into p as a side effect. Input with fewer than 2 bytes is rejected.
        /// </summary>
        protected BaseDecryptResult BaseDecrypt(AesGcmParameter p, List<byte> data, CommandTag? cmd = null)
        {
            if (data == null || data.Count < 2)
                throw new ArgumentOutOfRangeException("cryptedData");

            var res = new BaseDecryptResult();

            // When no tag is passed, the first byte is read as the command tag. Passing a tag lets
            // a caller parse data whose tag byte was already removed.
            if (null == cmd)
                cmd = (CommandTag)data.Pop<byte>();

            if (null != cmd)
            {
                switch (cmd)
                {
                    case CommandTag.GloInitiateRequest:
                    case CommandTag.GloReadRequest:
                    case CommandTag.GloWriteRequest:
                    case CommandTag.GloInitiateResponse:
                    case CommandTag.GloReadResponse:
                    case CommandTag.GloWriteResponse:
                    case CommandTag.GloGetRequest:
                    case CommandTag.GloSetRequest:
                    case CommandTag.GloEventNotificationRequest:
                    case CommandTag.GloMethodRequest:
                    case CommandTag.GloGetResponse:
                    case CommandTag.GloSetResponse:
                    case CommandTag.GloMethodResponse:
                    case CommandTag.GeneralCiphering:
                        break;
                        // Here a length-prefixed system title precedes the content. A count of
                        // zero leaves p.SystemTitle unchanged.
                        case CommandTag.GeneralGloCiphering:
                            {
                                var count = data.GetObjectCount();
                                if (count == 0)
                                    break;

                                p.SystemTitle = data.Pop<byte>(count);
                                break;
                            }

                    // Any tag outside this glo and general ciphering set is rejected.
                    default:
                        throw new ArgumentOutOfRangeException("cryptedData");
                }
            }

            int ki = 0;
            ulong transactionId = 0;

            // General ciphering has its own header, read in this order: transaction id, sender and
            // recipient system titles, optional date-time, other information and key info.
            if (cmd == CommandTag.GeneralCiphering)
            {
                var objectCount = data.GetObjectCount();
                var ss = data.Pop<byte>(objectCount);
                // The transaction id bytes are read as a UInt64 from a separate copy, so data is
                // not affected.
                transactionId = new List<byte>(ss).PopUInt64();

                objectCount = data.GetObjectCount();
                ss = data.Pop<byte>(objectCount);
                p.SystemTitle = ss;

                objectCount = data.GetObjectCount();
                ss = data.Pop<byte>(objectCount);
                p.RecipientSystemTitle = ss;

                //  Optional Date-time
                objectCount = data.GetObjectCount();
                if (objectCount != 0)
                {
                    ss = data.Pop<byte>(objectCount);
                    p.DateTime = ss;
                }

                // Other Information
                objectCount = data.Pop<byte>();
                if (objectCount != 0)
                {
                    ss = data.Pop<byte>(objectCount);
                    p.OtherInformation = ss;
                }

                //  Key-info
                var info = data.Pop<byte>();
                data.Pop<byte>();
                var kti = data.Pop<byte>();
                ki = data.Pop<byte>();
                p.KeyParameters = ki;

                // Key parameters 1 expects a length-prefixed ciphered key, and 2 requires an empty
                // field. Any other value throws.
                switch (ki)
                {
                    case 1:
                        objectCount = data.GetObjectCount();
                        ss = data.Pop<byte>(objectCount);
                        p.KeyCipheredData = ss;
                        break;
                    case 2:
                        objectCount = data.GetObjectCount();
                        if (objectCount != 0)
                            throw new ArgumentException("Invalid key parameters");
                        break;
                    default:
                        throw new ArgumentException("key-parameters");
                }
            }

            // Ciphered content
            var length = data.GetObjectCount();

            // This snapshot is taken before the security byte and counter are popped, so
            // CipheredContent still begins with them.
            p.CipheredContent = data.ToList();

            // security byte (If general glo)
            var bt = data.Pop<byte>();
            // For a security byte of 0x31, SecurityType is 0x30 and the suite is 1. Bits outside
            // 0x33 are dropped.
            var security = (SecurityType)(bt & 0x30);
            var suite = (SecuritySuite)(bt & 0x3);
            p.Security = security;

            // The four-byte invocation counter follows the security byte.
            var bh = data.PopUInt32();
            p.InvocationCounter = bh;

            res.InvocationCounter = bh;
            res.SecuritySuite = suite;
            res.SecurityType = security;
            res.TransactionId = transactionId;
            res.Cmd = cmd;
            // Data now holds only the bytes after the counter.
            res.Data = data;
            res.P = p;

            return res;
        }


        public abstract byte[] Encrypt(AesGcmParameter param, byte[] plainText);

        public abstract byte[] Decrypt(AesGcmParameter p, List<byte> data, CommandTag? cmd = null);
    }
}
