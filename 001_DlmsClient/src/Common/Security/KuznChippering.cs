/*
 * Protects DLMS APDUs with the Kuznechik suite, using CTR-mode encryption under the block cipher
 * key and a 12-byte CMAC under the authentication key. Decrypt lets the base class parse the
 * security header. It then splits the remaining bytes into body and trailing tag, checks the tag
 * before decrypting, and decrypts with a counter block built from the system title and invocation
 * counter. Encrypt builds the same counter block and MAC input, so both directions must agree on
 * that layout. Encrypt also stores its computed tag in the parameter's CountTag, which Decrypt
 * reads after calling it.
 */
using Dlms.Client.AesGcm;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsCommands;
using Dlms.Client.Extensions;
using Dlms.Client.KuznCtr;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.Common.Security {
    public class KuznChippering : BaseChippering {
        /// <summary>
        /// Only the KuznCtrCMAC suite is handled; any other suite reported by the header ends in
        /// NotImplementedException.
        /// </summary>
        public override byte[] Decrypt(AesGcmParameter p, List<byte> data, CommandTag? cmd = null) {

            // BaseDecrypt may replace the command, remaining data and parameters, so the locals
            // are rebound to its results before use.
            var r = BaseDecrypt(p, data, cmd);
            cmd = r.Cmd;
            data = r.Data;
            p = r.P;

            if (r.SecuritySuite == SecuritySuite.KuznCtrCMAC) {
                byte[] countData;
                byte[] countTag;
                int size;

                // Invocation counter as four big-endian bytes: on little-endian platforms
                // BitConverter turns 0x01020304 into 04 03 02 01, and Reverse gives 01 02 03 04.
                byte[] counter = BitConverter.GetBytes((UInt32)r.InvocationCounter).Reverse().ToArray();
                // The security byte joins the type and suite flags, matching the byte Encrypt
                // writes and feeds into the CMAC.
                byte securityByte = (byte)((byte)r.SecurityType | (byte)r.SecuritySuite);

                if (r.SecurityType == SecurityType.Authentication) {
                    // The tag is the final 12 bytes; with 40 bytes left, 28 are plaintext and 12
                    // are tag.
                    size = data.Count - 12;
                    countData = data.Pop(size);
                    countTag = data.Pop(12);
                    if (!TagMatches(p, counter, securityByte, countData, countTag)) {
                        throw new System.Security.Cryptography.CryptographicException("Authentication tag is invalid.");
                    }
                    // Re-running Encrypt on the verified plaintext with p's current settings
                    // refreshes p.CountTag. If that tag differs from the received one and the
                    // transaction id is nonzero, the transaction id becomes the new invocation
                    // counter.
                    Encrypt(p, countData);
                    if (!ChipperingStream.TagsEquals(countTag, p.CountTag) && r.TransactionId != 0) {
                        p.InvocationCounter = r.TransactionId;
                    }
                    return countData;
                }

                byte[] cipherText = null;
                // With Encryption alone there is no tag, so everything left is ciphertext.
                if (r.SecurityType == SecurityType.Encryption) {
                    size = data.Count;
                    cipherText = data.Pop(size);
                } else if (r.SecurityType == SecurityType.AuthenticationEncryption) {
                    size = data.Count - 12;
                    cipherText = data.Pop(size);
                    byte[] receivedTag = data.Pop(12);
                    // The tag covers the ciphertext rather than the plaintext, so it is checked
                    // before any decryption.
                    if (!TagMatches(p, counter, securityByte, cipherText, receivedTag)) {
                        throw new System.Security.Cryptography.CryptographicException("Authentication tag is invalid.");
                    }
                }

                // Counter block: system title, invocation counter and four zero bytes; with the
                // 8-byte DLMS system title this is one 16-byte block.
                var nonce = new List<byte>(p.SystemTitle);
                nonce.AddRange(BitConverter.GetBytes(r.InvocationCounter).Reverse());
                nonce.AddRange(new byte[] { 0, 0, 0, 0 });
                KuznechikCTR cipher = new KuznechikCTR(nonce.ToArray(), p.BlockCipherKey);
                return cipher.Decrypt(cipherText.ToArray());
            }
            throw new NotImplementedException("Security Suite is not implemented.");
        }

        /// <summary>
        /// Recomputes the 12-byte CMAC over system title, counter, security byte and body, and
        /// compares it with the received tag.
        /// </summary>
        private static bool TagMatches(AesGcmParameter p, byte[] counter, byte securityByte, byte[] body, byte[] tag) {
            var inCmac = new List<byte>(p.SystemTitle);
            inCmac.AddRange(counter);
            inCmac.Add(securityByte);
            inCmac.AddRange(body);
            byte[] expected = KuznechikCMAC.ComputeCmac(p.AuthenticationKey, inCmac.ToArray(), 12);
            return ChipperingStream.TagsEquals(tag, expected);
        }

        public override byte[] Encrypt(AesGcmParameter param, byte[] plainText) {
            // CountTag is cleared first so callers see a tag only when this call computed one.
            param.CountTag = null;
            var ret = new List<byte>();

            //Add Security byte
            if (param.Type == CountType.Packet) {
                // Only full packets carry the security byte and counter in clear; other CountType
                // values return just the requested pieces.
                ret.Add((byte)((byte)param.Security | (byte)param.SecuritySuite));
            }

            if (param.SecuritySuite == SecuritySuite.KuznCtrCMAC) {
                byte[] Iv = BitConverter.GetBytes((UInt32)param.InvocationCounter).Reverse().ToArray();
                var InIv = new List<byte>(param.SystemTitle);
                InIv.AddRange(BitConverter.GetBytes((UInt32)param.InvocationCounter).Reverse());
                // The counter in InIv uses the same big-endian encoding as Iv, so Decrypt rebuilds
                // an identical block from the received header.
                InIv.AddRange(new byte[] { 0, 0, 0, 0 });

                if (param.Security == SecurityType.Authentication) {
                    if (param.Type == CountType.Packet) {
                        ret.AddRange(Iv);
                    }
                    if ((param.Type & CountType.Data) != 0) {
                        // Authentication-only mode sends the plaintext unchanged, and the tag
                        // alone protects it.
                        ret.AddRange(plainText);
                    }
                    if ((param.Type & CountType.Tag) != 0) {
                        var InCmac = new List<byte>(param.SystemTitle);
                        InCmac.AddRange(BitConverter.GetBytes((UInt32)param.InvocationCounter).Reverse());
                        InCmac.Add((byte)((byte)param.Security | (byte)param.SecuritySuite));
                        InCmac.AddRange(plainText);

                        byte[] countTag = KuznechikCMAC.ComputeCmac(param.AuthenticationKey, InCmac.ToArray(), 12);
                        param.CountTag = countTag;
                        ret.AddRange(param.CountTag);
                    }
                } else if (param.Security == SecurityType.Encryption) {
                    if (param.Type == CountType.Packet) {
                        ret.AddRange(Iv);
                    }
                    // Encryption-only output never gets a tag, whatever the Tag flag says.
                    var cipher = new KuznechikCTR(InIv.ToArray(), param.BlockCipherKey);
                    var cText = cipher.Encrypt(plainText.ToArray());
                    ret.AddRange(cText);
                } else if (param.Security == SecurityType.AuthenticationEncryption) {
                    // If the Data flag is off, BufCtr stays empty and the tag covers only the
                    // system title, counter and security byte.
                    byte[] BufCtr = new byte[0];
                    if (param.Type == CountType.Packet) {
                        ret.AddRange(Iv);
                    }
                    if ((param.Type & CountType.Data) != 0) {
                        var cipher = new KuznechikCTR(InIv.ToArray(), param.BlockCipherKey);
                        BufCtr = cipher.Encrypt(plainText.ToArray());
                        ret.AddRange(BufCtr);
                    }
                    if ((param.Type & CountType.Tag) != 0) {
                        var InCmac = new List<byte>(param.SystemTitle);
                        InCmac.AddRange(BitConverter.GetBytes((UInt32)param.InvocationCounter).Reverse());
                        InCmac.Add((byte)((byte)param.Security | (byte)param.SecuritySuite));
                        InCmac.AddRange(BufCtr);
                        byte[] countTag = KuznechikCMAC.ComputeCmac(param.AuthenticationKey, InCmac.ToArray(), 12);
                        param.CountTag = countTag;
                        ret.AddRange(param.CountTag);
                    }
                } else {
                    throw new ArgumentOutOfRangeException("security");
                }

                if (param.Type == CountType.Packet) {
                    // Packets are prefixed with the APDU tag and the A-XDR length of everything
                    // built so far. For example, 45 bytes of header, ciphertext and tag become the
                    // tag, the length, then those 45 bytes.
                    var l = new List<byte>() {
                        param.Tag
                    };

                    //Add Length of a A-XDR encoded xDLMS APDU
                    HdlcDataHelper.AddLength(l, ret.Count);
                    l.AddRange(ret);

                    return l.ToArray();
                }
                return ret.ToArray();
            }
            // Any suite other than KuznCtrCMAC is rejected here.
            throw new Exception("Wrong security suite");
        }
    }
}
