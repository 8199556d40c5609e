using Dlms.Client;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.DlmsCommands;
using Dlms.Client.DlmsCommands.Action;
using Dlms.Client.DlmsCommands.Disc;
using Dlms.Client.DlmsCommands.Snrm;
using Dlms.Client.LinkInterface;
using Xunit;

namespace PrinoFen.Tests.Client;

public class HdlcTests
{
    private static byte[] Hex(string hex) => Convert.FromHexString(hex.Replace(" ", ""));

    /// <summary>
    /// Wraps complete flagged frame bytes in a LinkLevelRecivedData, the form ParseResponse takes
    /// from a link.
    /// </summary>
    private static LinkLevelRecivedData Received(string hex) => new(new List<byte>(Hex(hex)));

    /// <summary>
    /// An IFrameCommand with fixed information bytes, so the I-frame test checks only the framing
    /// the protocol adds around them.
    /// </summary>
    private sealed class FixedCommand(string hex) : IFrameCommand
    {
        public List<byte> GetFrame() => new(Hex(hex));
        public string GetDescription() => "fixed";
    }

    [Fact]
    public void Crc_HeaderCheckValue_IsByteSwappedFcs()
    {
        // A fixed vector: any change to the polynomial, initial value or output byte order of
        // CalculateCRC changes this result.
        Assert.Equal(0x0F01, HdlcCrcCalculator.CalculateCRC(Hex("A0 07 03 21 93")));
    }

    [Fact]
    public void Snrm_CarriesParameterNegotiation()
    {
        var session = new DlmsSession();
        var frame = new HdlcDataLinkProtocol().CreateFrame(new SnrmCommand(session), session);
        // The whole frame is compared, flags included, so addresses, control byte, parameter block
        // and both check sequences are all pinned by this vector.
        Assert.Equal(Hex("7E A0 1F 02 21 61 93 FF 13 81 80 12 05 01 80 06 01 80 07 04 00 00 00 01 08 04 00 00 00 01 53 3B 7E"), frame);
    }

    [Fact]
    public void Disc_HasNoInformationField()
    {
        var session = new DlmsSession();
        var frame = new HdlcDataLinkProtocol().CreateFrame(new DiscCommand(session), session);
        // Only header and check sequence: the length byte 08 counts A0 through the final check
        // byte, with no information field.
        Assert.Equal(Hex("7E A0 08 02 21 61 53 6F 51 7E"), frame);
    }

    [Fact]
    public void IFrame_HasLlcAndFirstSequenceNumbers()
    {
        var session = new DlmsSession();
        var frame = new HdlcDataLinkProtocol().CreateFrame(new FixedCommand("C0 01 C1 00 01 00 00 2A 00 00 FF 02 00"), session);
        // Length 1A (26) covers the 8 header bytes, the LLC bytes E6 E6 00, the 13 command bytes
        // and the 2 check bytes.
        Assert.Equal(Hex("7E A0 1A 02 21 61 10 38 83 E6 E6 00 C0 01 C1 00 01 00 00 2A 00 00 FF 02 00 12 80 7E"), frame);
    }

    [Fact]
    public void Ua_ServerReceiveLimitsBecomeClientTransmitLimits()
    {
        var response = new HdlcDataLinkProtocol().ParseResponse(new DlmsSession(), Received(
            "7E A0 20 61 02 21 73 CC 5C 81 80 14 05 02 01 00 06 01 80 07 04 00 00 00 01 08 04 00 00 00 07 4B 97 7E"));

        var ua = Assert.IsType<UaResponse>(response);
        Assert.Equal(128, ua.MaxInfoTransmit);
        Assert.Equal(256, ua.MaxInfoRecieve);
        Assert.Equal(7u, ua.WindowSizeTransmit);
        Assert.Equal(1u, ua.WindowSizeRecieve);
    }

    [Fact]
    public void Ua_WithoutInformation_UsesDefaults()
    {
        // A UA without an information field still yields default limits, so callers can read them
        // without checking whether the meter sent any.
        var response = new HdlcDataLinkProtocol().ParseResponse(new DlmsSession(), Received("7E A0 08 61 02 21 73 7D 66 7E"));

        var ua = Assert.IsType<UaResponse>(response);
        Assert.Equal(128, ua.MaxInfoTransmit);
        Assert.Equal(1u, ua.WindowSizeRecieve);
    }

    [Fact]
    public void CorruptedFcs_IsRejected()
    {
        // Identical to the valid UA vector except for the last check byte (97 becomes 98). Parsing
        // must therefore return an error instead of a UaResponse.
        var response = new HdlcDataLinkProtocol().ParseResponse(new DlmsSession(), Received(
            "7E A0 20 61 02 21 73 CC 5C 81 80 14 05 02 01 00 06 01 80 07 04 00 00 00 01 08 04 00 00 00 07 4B 98 7E"));

        var error = Assert.IsType<DlmsResponseError>(response);
        Assert.Equal(DlmsResponseErrorLevel.HdlcFrameError, error.Level);
    }

    [Fact]
    public void SegmentedIFrame_IsAnsweredWithRrAndJoined()
    {
        var session = new DlmsSession();
        var protocol = new HdlcDataLinkProtocol();

        // This frame's format byte is A8 where the others have A0. The result is
        // HdlcNeedMoreDataResponse, not a response object.
        var first = protocol.ParseResponse(session, Received("7E A8 11 61 02 21 30 9E D2 E6 E7 00 C4 01 C1 00 EB 95 7E"));
        var more = Assert.IsType<HdlcNeedMoreDataResponse>(first);

        // RR carries N(R) = 1 after the first segment.
        Assert.Equal(Hex("7E A0 08 02 21 61 31 7B 11 7E"), protocol.CreateFrame(new ReciverReadyCommand(session), session));

        // Passing more back in lets ParseResponse combine both segments. The joined data parses as
        // a GetResponseNormal whose value is the three bytes ABC.
        var last = protocol.ParseResponse(session, Received("7E A0 0F 61 02 21 32 2C 05 09 03 41 42 43 3A A1 7E"), more);
        var get = Assert.IsType<GetResponseNormal>(last);
        Assert.Equal("ABC"u8.ToArray(), Assert.IsType<byte[]>(get.ResponseObject.Value));
    }

    [Fact]
    public void UnexpectedSendSequenceNumber_IsRejected()
    {
        // N(S) = 1 while 0 is expected.
        var response = new HdlcDataLinkProtocol().ParseResponse(new DlmsSession(), Received(
            "7E A0 16 61 02 21 32 08 E0 E6 E7 00 C4 01 C1 00 09 03 41 42 43 AF 0E 7E"));

        var error = Assert.IsType<DlmsResponseError>(response);
        // The check is on the message text, so changing that string breaks this test.
        Assert.Equal("Incorrect frame counter", error.Message);
    }
}
