/*
 * Pins the byte layout of Get, Set and Action requests and the parsing of their replies. Requests
 * are built with a fresh DlmsSession and compared with Apdu, which places the tag and subtype,
 * then the invoke byte of a default InvokeIdAndPriority, then the rest. Replies go to the static
 * Parse methods or the ActionResponse constructor as byte lists. The tests then check the error
 * code, data type and payload each parser extracts.
 */
using Dlms.Client;
using Dlms.Client.Apdu;
using Dlms.Client.DlmsCommands.Action;
using Dlms.Client.DlmsCommands.Get;
using Xunit;

namespace PrinoFen.Tests.Client;

public class RequestTests
{
    /// <summary>
    /// Computed once from a default InvokeIdAndPriority, so no expected vector hard-codes the
    /// invoke byte.
    /// </summary>
    private static readonly byte Invoke = new InvokeIdAndPriority().GetData();

    private static byte[] Hex(string hex) => Convert.FromHexString(hex.Replace(" ", ""));

    /// <summary>
    /// For example, Apdu("C0 02", "01 02 03 04") yields C0 02, the invoke byte, then 01 02 03 04.
    /// </summary>
    private static byte[] Apdu(string tagAndSubtype, string rest) =>
        Hex(tagAndSubtype).Append(Invoke).Concat(Hex(rest)).ToArray();

    private static List<byte> Reply(string hex) => new(Hex(hex));

    [Fact]
    public void GetRequestNormal_Bytes()
    {
        var command = new GetRequestCommand(new GetRequestNormal(new DlmsSession(), ObjectType.Data, "0.0.42.0.0.255", 2, null));
        // Traced: class Data is 00 01, and 0.0.42.0.0.255 becomes 00 00 2A 00 00 FF. Attribute 2
        // is 02, and a final 00 stands for the null selective access.
        Assert.Equal(Apdu("C0 01", "00 01 00 00 2A 00 00 FF 02 00"), command.GetFrame());
    }

    [Fact]
    public void GetRequestNext_CarriesLastReceivedBlockNumber()
    {
        var command = new GetRequestNextCommand(new GetRequestNext(new DlmsSession(), 0x01020304));
        // The block number 0x01020304 is written as four big-endian bytes.
        Assert.Equal(Apdu("C0 02", "01 02 03 04"), command.GetFrame());
    }

    [Fact]
    public void SetRequestNormal_Bytes()
    {
        var request = new SetRequestNormal(new DlmsSession(), ObjectType.Data, "0.0.96.1.0.255", 2, new ApduObject(DlmsDataType.Unsigned, (byte)5));
        // After the descriptor, 11 05 encodes the value: the Unsigned type tag followed by 5.
        Assert.Equal(Apdu("C1 01", "00 01 00 00 60 01 00 FF 02 00 11 05"), new SetRequestCommand(request).GetFrame());
    }

    [Fact]
    public void SetRequestBlocks_Bytes()
    {
        var session = new DlmsSession();
        var first = new SetRequestWithFirstDataBlock(session, ObjectType.Data, "0.0.96.1.0.255", 2, new DataBlockSA(false, 1, Hex("AA BB")));
        var last = new SetRequestWithDataBlock(session, ObjectType.Data, "0.0.96.1.0.255", 2, new DataBlockSA(true, 2, Hex("CC")));

        // The first block carries the full descriptor, then 00 (not last), block number 00 00 00
        // 01, length 02 and AA BB. The later block has no descriptor and begins with 01 because it
        // is the last.
        Assert.Equal(Apdu("C1 02", "00 01 00 00 60 01 00 FF 02 00 00 00 00 00 01 02 AA BB"), first.GetData());
        Assert.Equal(Apdu("C1 03", "01 00 00 00 02 01 CC"), last.GetData());
    }

    [Fact]
    public void ActionRequestNormal_WithAndWithoutParameter()
    {
        var session = new DlmsSession();
        var withData = new ActionRequestNormal(session, ObjectType.AssociationLogicalName, "0.0.40.0.0.255", 1,
            new ApduObject(DlmsDataType.OctetString, Hex("AA BB")));
        var withoutData = new ActionRequestNormal(session, ObjectType.Clock, "0.0.1.0.0.255", 6, null);

        Assert.Equal(Apdu("C3 01", "00 0F 00 00 28 00 00 FF 01 01 09 02 AA BB"), new ActionRequestCommand(withData).GetFrame());
        // A null parameter is written as a single 00 after method id 06. A present one gets 01,
        // then its encoding 09 02 AA BB.
        Assert.Equal(Apdu("C3 01", "00 08 00 00 01 00 00 FF 06 00"), withoutData.GetData());
    }

    // Replies below start after the tag byte, as HdlcDataLinkProtocol hands them on.

    [Fact]
    public void GetResponseNormal_Data()
    {
        // 01 is the normal subtype and C1 the invoke byte. 00 selects data, and 09 03 introduces a
        // three-byte octet string.
        var response = Assert.IsType<GetResponseNormal>(AbstractGetResponse.Parse(Reply("01 C1 00 09 03 4E 4D 45")));
        Assert.Equal(ErrorCode.Ok, response.Error);
        Assert.Equal(DlmsDataType.OctetString, response.ResponseObject.DataType);
        Assert.Equal("NME"u8.ToArray(), Assert.IsType<byte[]>(response.ResponseObject.Value));
    }

    [Fact]
    public void GetResponseNormal_DataAccessError()
    {
        // 01 after the invoke byte selects the error branch. The next byte, 04, becomes Error, and
        // ResponseObject stays null.
        var response = Assert.IsType<GetResponseNormal>(AbstractGetResponse.Parse(Reply("01 C1 01 04")));
        Assert.Equal((ErrorCode)4, response.Error);
        Assert.Null(response.ResponseObject);
    }

    [Fact]
    public void GetResponseWithBlock_RawData()
    {
        // Last-block flag 00 and block number 00 00 00 03, then 00 for raw data and length 03
        // before the three bytes.
        var response = Assert.IsType<GetResponseNext>(AbstractGetResponse.Parse(Reply("02 C1 00 00 00 00 03 00 03 AA BB CC")));
        Assert.False(response.IsLastBlock);
        Assert.Equal(3u, response.BlockNumber);
        Assert.Equal(Hex("AA BB CC"), response.Data);
    }

    [Fact]
    public void GetResponseWithBlock_Error()
    {
        // A 01 where raw data would start switches to the error branch. 13 becomes Error and Data
        // stays null.
        var response = Assert.IsType<GetResponseNext>(AbstractGetResponse.Parse(Reply("02 C1 01 00 00 00 01 01 13")));
        Assert.Equal((ErrorCode)0x13, response.Error);
        Assert.Null(response.Data);
    }

    [Fact]
    public void SetResponses_NormalBlockAndLastBlock()
    {
        Assert.Equal((ErrorCode)3, AbstractSetResponse.Parse(Reply("01 C1 03")).Error);
        // Intermediate block: only the block number follows, whose first byte reads as success.
        Assert.Equal(ErrorCode.Ok, AbstractSetResponse.Parse(Reply("02 C1 00 00 00 01")).Error);
        Assert.Equal((ErrorCode)3, AbstractSetResponse.Parse(Reply("03 C1 03 00 00 00 02")).Error);
    }

    [Fact]
    public void ActionResponse_WithReturnData()
    {
        // After result 00, the byte 01 signals that return data follows, here an octet string of
        // AA BB.
        var response = new ActionResponse(Reply("01 C1 00 01 00 09 02 AA BB"));
        Assert.True(response.HasData);
        Assert.Equal(Hex("AA BB"), Assert.IsType<byte[]>(response.ResponseObject.Value));
    }

    [Fact]
    public void ActionResponse_Error()
    {
        // A nonzero result byte 0B with nothing after it gives that error and no data.
        var response = new ActionResponse(Reply("01 C1 0B"));
        Assert.Equal((ErrorCode)0x0B, response.Error);
        Assert.False(response.HasData);
    }
}
