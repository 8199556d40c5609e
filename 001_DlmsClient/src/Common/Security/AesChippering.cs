using Dlms.Client.AesGcm;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsCommands;
using Dlms.Client.Extensions;
using System.Security.Cryptography;

namespace Dlms.Client.Common.Security;

/// <summary>
/// AES-GCM-128 security with a 12-byte tag (suite 0). The nonce is the system title followed by
/// the invocation counter. The additional data is the security byte and the authentication key,
/// followed by the plain text when only authentication is applied. Any other suite throws in
/// both directions.
/// </summary>
public class AesChippering : BaseChippering
{
    private const int TagSize = 12;

    public override byte[] Decrypt(AesGcmParameter p, List<byte> data, CommandTag? cmd = null)
    {
        var r = BaseDecrypt(p, data, cmd);
        data = r.Data;
        p = r.P;

        if (r.SecuritySuite != SecuritySuite.AesGcm128)
            throw new NotImplementedException("Security Suite is not implemented.");

        var nonce = GetNonse(r.InvocationCounter, p.SystemTitle);
        byte securityByte = (byte)((byte)r.SecurityType | (byte)r.SecuritySuite);
        int size;

        if (r.SecurityType == SecurityType.Authentication)
        {
            // The plain text is followed by the 12-byte tag.
            size = data.Count - TagSize;
            byte[] plainText = data.Pop(size);
            byte[] receivedTag = data.Pop(TagSize);
            if (!ChipperingStream.TagsEquals(receivedTag, ComputeGmac(p, nonce, securityByte, plainText)))
                throw new CryptographicException("Authentication tag is invalid.");

            return plainText;
        }

        using var gcm = new System.Security.Cryptography.AesGcm(p.BlockCipherKey, TagSize);

        if (r.SecurityType == SecurityType.Encryption)
        {
            // Without a tag GCM is plain counter mode, so running the encryption over the
            // ciphertext with the same nonce gives back the plain text; that call's tag is dropped.
            byte[] cipherText = data.Pop(data.Count);
            var plainText = new byte[cipherText.Length];
            gcm.Encrypt(nonce, cipherText, plainText, new byte[TagSize]);
            return plainText;
        }

        if (r.SecurityType == SecurityType.AuthenticationEncryption)
        {
            size = data.Count - TagSize;
            byte[] cipherText = data.Pop(size);
            byte[] receivedTag = data.Pop(TagSize);
            var plainText = new byte[cipherText.Length];
            // Throws AuthenticationTagMismatchException (a CryptographicException) before any plain
            // text is given out.
            gcm.Decrypt(nonce, cipherText, receivedTag, plainText, AdditionalData(securityByte, p.AuthenticationKey));
            return plainText;
        }

        throw new ArgumentOutOfRangeException("security");
    }

    public override byte[] Encrypt(AesGcmParameter param, byte[] plainText)
    {
        // The tag is cleared first, so a call that computes no tag leaves no tag from a previous
        // call.
        param.CountTag = null;

        if (param.SecuritySuite != SecuritySuite.AesGcm128)
            throw new Exception("Wrong security suite");

        byte securityByte = (byte)((byte)param.Security | (byte)param.SecuritySuite);
        var nonce = GetNonse((uint)param.InvocationCounter, param.SystemTitle);
        var ret = new List<byte>();

        // The security byte and the counter are written only when the full packet is built.
        if (param.Type == CountType.Packet)
        {
            ret.Add(securityByte);
            ret.AddUint32ValueWithoutSize((uint)param.InvocationCounter);
        }

        if (param.Security == SecurityType.Authentication)
        {
            if ((param.Type & CountType.Data) != 0)
                ret.AddRange(plainText);

            if ((param.Type & CountType.Tag) != 0)
            {
                param.CountTag = ComputeGmac(param, nonce, securityByte, plainText);
                ret.AddRange(param.CountTag);
            }
        }
        else if (param.Security == SecurityType.Encryption || param.Security == SecurityType.AuthenticationEncryption)
        {
            var cipherText = new byte[plainText.Length];
            var tag = new byte[TagSize];
            using (var gcm = new System.Security.Cryptography.AesGcm(param.BlockCipherKey, TagSize))
            {
                gcm.Encrypt(nonce, plainText, cipherText, tag, AdditionalData(securityByte, param.AuthenticationKey));
            }

            if ((param.Type & CountType.Data) != 0)
                ret.AddRange(cipherText);

            // Encryption alone sends no tag.
            if (param.Security == SecurityType.AuthenticationEncryption && (param.Type & CountType.Tag) != 0)
            {
                param.CountTag = tag;
                ret.AddRange(tag);
            }
        }
        else
        {
            throw new ArgumentOutOfRangeException("security");
        }

        // Packet framing puts the tag first, then the A-XDR length of everything built so far,
        // then the content.
        if (param.Type == CountType.Packet)
        {
            var l = new List<byte> { param.Tag };
            HdlcDataHelper.AddLength(l, ret.Count);
            l.AddRange(ret);
            return l.ToArray();
        }

        return ret.ToArray();
    }

    /// <summary>
    /// GMAC: nothing is encrypted, the security byte, the authentication key and the data are
    /// all additional data.
    /// </summary>
    private static byte[] ComputeGmac(AesGcmParameter p, byte[] nonce, byte securityByte, byte[] data)
    {
        var tag = new byte[TagSize];
        using var gcm = new System.Security.Cryptography.AesGcm(p.BlockCipherKey, TagSize);
        gcm.Encrypt(nonce, ReadOnlySpan<byte>.Empty, Span<byte>.Empty, tag, AdditionalData(securityByte, p.AuthenticationKey, data));
        return tag;
    }

    private static byte[] AdditionalData(byte securityByte, byte[] authenticationKey, byte[]? data = null)
    {
        var aad = new List<byte> { securityByte };
        aad.AddRange(authenticationKey);
        if (data != null)
            aad.AddRange(data);
        return aad.ToArray();
    }
}
