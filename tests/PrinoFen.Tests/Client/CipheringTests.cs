/*
 * Checks the DLMS ciphering layer against published vectors: AES-GCM glo-get-request packets,
 * including a changed tag that must fail, and Kuznechik block, CTR and CMAC outputs. It also runs
 * a Kuznechik-suite round trip with a corrupted CMAC, and computes the HLS High and GMAC
 * authentication values.
 */
using System.Security.Cryptography;
using System.Text;
using Dlms.Client;
using Dlms.Client.Common.Enums;
using Dlms.Client.Common.Security;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.KuznCtr;
using Xunit;

namespace PrinoFen.Tests.Client;

public class CipheringTests
{
    private static byte[] Hex(string s) => Convert.FromHexString(s.Replace(" ", ""));

    // DLMS Green Book example keys and titles (glo-get-request and HLS mechanism 5 tables).
    private static readonly byte[] Ek = Hex("000102030405060708090A0B0C0D0E0F");
    /// <summary>
    /// The authentication key differs from the encryption key, so a tag computed with the wrong key
    /// would not match the expected bytes.
    /// </summary>
    private static readonly byte[] Ak = Hex("D0D1D2D3D4D5D6D7D8D9DADBDCDDDEDF");
    private static readonly byte[] ServerTitle = Hex("4D4D4D0000BC614E");
    private static readonly byte[] ClientTitle = Hex("4D4D4D0000000001");
    /// <summary>
    /// Get-request for attribute 2 of class 8 at logical name 0.0.1.0.0.255, with no selective
    /// access; 13 bytes.
    /// </summary>
    private static readonly byte[] GetClock = Hex("C0010000080000010000FF0200");

    // GOST R 34.12-2015 / 34.13-2015 example key and plain text.
    private static readonly byte[] GostKey = Hex("8899aabbccddeeff0011223344556677fedcba98765432100123456789abcdef");
    private static readonly byte[] GostPlain = Hex(
        "1122334455667700ffeeddccbbaa9988" + "00112233445566778899aabbcceeff0a" +
        "112233445566778899aabbcceeff0a00" + "2233445566778899aabbcceeff0a0011");

    /// <summary>
    /// The invocation counter starts at 0x01234567, which is the four counter bytes expected in
    /// every packet.
    /// </summary>
    private static DlmsCiphering AesCipher(SecurityType security) =>
        new(0x01234567, ServerTitle, Ek, Ak, security, SecuritySuite.AesGcm128, new AesChippering());

    [Theory]
    [InlineData(SecurityType.Authentication, "C8 1E 10 01234567 C0010000080000010000FF0200 06725D910F9221D263877516")]
    [InlineData(SecurityType.Encryption, "C8 12 20 01234567 411312FF935A47566827C467BC")]
    [InlineData(SecurityType.AuthenticationEncryption, "C8 1E 30 01234567 411312FF935A47566827C467BC 7D825C3BE4A77C3FCC056B6B")]
    public void AesGcm_MatchesGreenBookGloGetRequest(SecurityType security, string expected)
    {
        var cipher = AesCipher(security);

        Assert.Equal(Hex(expected), cipher.Encrypt(0xC8, ServerTitle, GetClock));
        // One Encrypt call advances the counter by exactly one.
        Assert.Equal(0x01234568u, cipher.InvocationCounter);

        // Skip(1) drops the tag byte, because Decrypt takes the bytes from the length onward and
        // is given the command tag separately.
        var received = Hex(expected).Skip(1).ToList();
        Assert.Equal(GetClock, cipher.Decrypt(ServerTitle, received, CommandTag.GloGetRequest));
    }

    [Theory]
    [InlineData(SecurityType.Authentication, "C8 1E 10 01234567 C0010000080000010000FF0200 06725D910F9221D263877517")]
    [InlineData(SecurityType.AuthenticationEncryption, "C8 1E 30 01234567 411312FF935A47566827C467BC 7D825C3BE4A77C3FCC056B6C")]
    public void AesGcm_RejectsWrongTag(SecurityType security, string packet)
    {
        var received = Hex(packet).Skip(1).ToList();
        Assert.ThrowsAny<CryptographicException>(
            () => AesCipher(security).Decrypt(ServerTitle, received, CommandTag.GloGetRequest));
    }

    [Theory]
    [InlineData(SecurityType.Authentication)]
    [InlineData(SecurityType.AuthenticationEncryption)]
    public void Kuznechik_RoundTripAndWrongTag(SecurityType security)
    {
        var title = Encoding.ASCII.GetBytes("IPUETOOL");
        // The reversed key serves as the authentication key, so it differs from the encryption
        // key.
        var ak = GostKey.Reverse().ToArray();
        var cipher = new DlmsCiphering(7, title, GostKey, ak, security, SecuritySuite.KuznCtrCMAC, new KuznChippering());
        var plain = GetClock.Concat(GetClock).ToArray(); // 26 bytes: one whole block and a partial one

        var packet = cipher.Encrypt(0xCB, title, plain);

        // tag, length, security byte, counter, content, 12-byte CMAC
        Assert.Equal(new byte[] { 0xCB, (byte)(5 + plain.Length + 12), (byte)((byte)security | 3), 0, 0, 0, 7 }, packet.Take(7));
        // The plain text appears unchanged after the header only when the packet is authenticated
        // without encryption.
        Assert.Equal(security == SecurityType.Authentication, packet.Skip(7).Take(plain.Length).SequenceEqual(plain));
        Assert.Equal(plain, cipher.Decrypt(title, packet.Skip(1).ToList(), CommandTag.GloMethodRequest));

        // Flipping one bit of the CMAC must make Decrypt throw.
        packet[^1] ^= 1;
        Assert.ThrowsAny<CryptographicException>(
            () => cipher.Decrypt(title, packet.Skip(1).ToList(), CommandTag.GloMethodRequest));
    }

    [Fact]
    public void GostKuznechik_MatchesRfc7801()
    {
        // One block of plain text under the 32-byte key, checked against the published ciphertext.
        var ct = new GostKuznechik(GostKey).Encrypt(Hex("1122334455667700ffeeddccbbaa9988"));
        Assert.Equal(Hex("7f679d90bebc24305a468d42b9d4edcd"), ct);
    }

    [Fact]
    public void KuznechikCtr_MatchesGost3413()
    {
        // The first 8 bytes are the IV and the last 8 the block counter, which starts at zero.
        var ctr = new KuznechikCTR(Hex("1234567890abcef0 0000000000000000"), GostKey);
        var expected = Hex(
            "f195d8bec10ed1dbd57b5fa240bda1b8" + "85eee733f6a13e5df33ce4b33c45dee4" +
            "a5eae88be6356ed3d5e877f13564a3a5" + "cb91fab1f20cbab6d1c6d15820bdba73");
        Assert.Equal(expected, ctr.Encrypt(GostPlain));
    }

    [Fact]
    public void KuznechikCtr_CarriesIntoHigherCounterBytes()
    {
        var iv = Hex("000000000000000000000000000000ff");
        // Encrypting zeros returns the raw keystream. The counter ends in FF, so the second block
        // must be the cipher of ...01 00, proving the carry reaches the next byte.
        var keyStream = new KuznechikCTR(iv, GostKey).Encrypt(new byte[32]);
        Assert.Equal(new GostKuznechik(GostKey).Encrypt(Hex("00000000000000000000000000000100")), keyStream[16..]);
    }

    [Fact]
    public void KuznechikCmac_MatchesGost3413()
    {
        // The CMAC is truncated to its first 8 bytes, matching the published 64-bit value.
        Assert.Equal(Hex("336f4d296059fbe3"), KuznechikCMAC.ComputeCmac(GostKey, GostPlain, 8));
    }

    [Fact]
    public void HlsHigh_IsAes128OfChallengeUnderPassword()
    {
        // FIPS-197 appendix C.1
        var f = SecureHelper.Secure(SecurityMechanism.High, 0, Hex("00112233445566778899aabbccddeeff"),
            Hex("000102030405060708090a0b0c0d0e0f"), new DlmsSession());
        // With mechanism High, the third argument is encrypted as one AES-128 block under the
        // fourth as key.
        Assert.Equal(Hex("69c4e0d86a7b0430d8cdb78070b4c55a"), f);
    }

    [Fact]
    public void HlsGmac_MatchesGreenBookPass3()
    {
        // Invocation counter 1 reappears as bytes 00 00 00 01 in the result.
        var cipher = new DlmsCiphering(1, ClientTitle, Ek, Ak, SecurityType.AuthenticationEncryption,
            SecuritySuite.AesGcm128, new AesChippering());
        var session = new DlmsSession(SecurityMechanism.HighGMAC, "", cipher, new HdlcAddress(16, 1), new HdlcAddress(1, 1));

        var f = SecureHelper.Secure(SecurityMechanism.HighGMAC, 1, Encoding.ASCII.GetBytes("P6wRJ21F"), ClientTitle, session);

        // The result is security byte 10, counter 00000001, then the 12-byte GMAC tag.
        Assert.Equal(Hex("10000000011A52FE7DD3E72748973C1E28"), f);
    }
}
