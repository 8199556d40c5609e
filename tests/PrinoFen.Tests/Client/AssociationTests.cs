/*
 * Builds AARQ frames for no, low and high authentication from a session with fixed password,
 * addresses and challenge, and compares them byte for byte. It also parses AAREs that are
 * accepted, rejected, or that carry a ciphered initiate response. In the ciphered case the test
 * checks that the server's system title is taken from the AARE into the session before the user
 * information is decrypted.
 */
using Dlms.Client;
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.Common.Security;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.DlmsCommands.Aarq;
using Xunit;

namespace PrinoFen.Tests.Client;

public class AssociationTests
{
    private const string Challenge = "00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F";
    /// <summary>
    /// Tag BE, length 0x10, octet string 04 0E holding the default initiate request pinned in
    /// ApduTests.
    /// </summary>
    private const string UserInformation = "BE 10 04 0E 01 00 00 00 06 5F 1F 04 00 00 1E 9D FF FF";
    private const string InitiateResponse = "08 00 06 5F 1F 04 00 00 18 1D 04 00 00 07";

    private static byte[] Hex(string hex) => Convert.FromHexString(hex.Replace(" ", ""));

    /// <summary>
    /// A fixed client challenge keeps the high-authentication AARQ bytes the same on every run.
    /// </summary>
    private static DlmsSession Session(SecurityMechanism mechanism) =>
        new(mechanism, "12345678", new HdlcAddress(48, 1), new HdlcAddress(144, 2)) { CtoSChallenge = Hex(Challenge) };

    /// <summary>
    /// AARE as AareResponse receives it: the 61 tag is already taken, the length byte leads.
    /// </summary>
    private static List<byte> Aare(string body)
    {
        var bytes = Hex(body);
        // The length byte 0x1D for SecurityMechanism.None is 29: the 11-byte context name plus the
        // 18-byte user information.
        return new List<byte> { (byte)bytes.Length }.Concat(bytes).ToList();
    }

    /// <summary>
    /// The context name ends 01 (logical names, no ciphering). Low and High add the ACSE
    /// requirements 8A 02 07 80 and a mechanism name ending 01 or 02. The calling authentication AC
    /// then carries either the password's ASCII bytes 31 to 38 or the 16-byte challenge.
    /// </summary>
    [Theory]
    [InlineData(SecurityMechanism.None, "60 1D A1 09 06 07 60 85 74 05 08 01 01 " + UserInformation)]
    [InlineData(SecurityMechanism.Low, "60 36 A1 09 06 07 60 85 74 05 08 01 01 8A 02 07 80 8B 07 60 85 74 05 08 02 01 " +
        "AC 0A 80 08 31 32 33 34 35 36 37 38 " + UserInformation)]
    [InlineData(SecurityMechanism.High, "60 3E A1 09 06 07 60 85 74 05 08 01 01 8A 02 07 80 8B 07 60 85 74 05 08 02 02 " +
        "AC 12 80 10 " + Challenge + " " + UserInformation)]
    public void Aarq_Bytes(SecurityMechanism mechanism, string expected)
    {
        Assert.Equal(Hex(expected), new AarqCommand(Session(mechanism)).GetFrame());
    }

    [Fact]
    public void Aare_AcceptedHls()
    {
        // A2 gives result 0 (accepted) and A3 gives diagnostic 0x0E. Then 88 and 89 repeat the
        // requirements and mechanism 02, AA returns the 16-byte challenge, and BE wraps the
        // initiate response.
        var response = new AareResponse(Aare("A1 09 06 07 60 85 74 05 08 01 01 A2 03 02 01 00 A3 05 A1 03 02 01 0E " +
            "88 02 07 80 89 07 60 85 74 05 08 02 02 AA 12 80 10 " + Challenge + " BE 10 04 0E " + InitiateResponse),
            new DlmsSession());

        Assert.Equal(AareResult.Accepted, response.AssociationResult.Result);
        Assert.Equal(SourceDiagnostic.AuthenticationRequired, response.SourceDiagnosticResult.Value);
        Assert.Equal(SecurityMechanism.High, response.SecurityMechanismName.SecurityMechanism);
        Assert.Equal(Hex(Challenge), response.RespondingAuthentication.Challenge);
        Assert.False(response.ContextName.IsCiphering);
        Assert.Equal((Conformance)0x00181D, response.UserInformation.Response.Conformance);
        Assert.Equal(0x0400, response.UserInformation.Response.MaxPduSize);
    }

    [Fact]
    public void Aare_RejectedWithConfirmedServiceError()
    {
        // Result 01 with diagnostic 0x0D; the user information holds 0E 01 06 01 instead of an
        // initiate response, and parsing it must not throw.
        var response = new AareResponse(Aare("A1 09 06 07 60 85 74 05 08 01 01 A2 03 02 01 01 A3 05 A1 03 02 01 0D " +
            "BE 06 04 04 0E 01 06 01"), new DlmsSession());

        Assert.Equal(AareResult.RejectedPermanent, response.AssociationResult.Result);
        Assert.Equal(SourceDiagnostic.AuthenticationFailure, response.SourceDiagnosticResult.Value);
    }

    [Fact]
    public void Aare_CipheredInitiateResponse_IsDecryptedWithServerTitle()
    {
        var serverTitle = Hex("4D 4D 4D 00 00 BC 61 4E");
        // 0x28 is the tag of the ciphered initiate response that the server would send from its
        // own system title.
        var ciphered = new DlmsCiphering(serverTitle).Encrypt(0x28, serverTitle, Hex(InitiateResponse));
        // The BE length adds 2 for the 04 tag and the inner length byte around the ciphered bytes.
        var userInformation = new byte[] { 0xBE, (byte)(ciphered.Length + 2), 0x04, (byte)ciphered.Length }.Concat(ciphered);
        var session = new DlmsSession(SecurityMechanism.None, "", new DlmsCiphering(Hex("4D 4D 4D 00 00 00 00 01")),
            new HdlcAddress(48, 1), new HdlcAddress(144, 2));

        // The context name ends 03 (ciphering), and A4 carries the server's system title, which
        // the session has not seen before this response.
        var response = new AareResponse(Aare("A1 09 06 07 60 85 74 05 08 01 03 A2 03 02 01 00 A3 05 A1 03 02 01 00 " +
            "A4 0A 04 08 4D 4D 4D 00 00 BC 61 4E " + Convert.ToHexString(userInformation.ToArray())), session);

        Assert.True(response.ContextName.IsCiphering);
        Assert.Equal(serverTitle, session.SourceSystemTitle);
        Assert.Equal((Conformance)0x00181D, response.UserInformation.Response.Conformance);
        Assert.Equal(0x0400, response.UserInformation.Response.MaxPduSize);
    }
}
