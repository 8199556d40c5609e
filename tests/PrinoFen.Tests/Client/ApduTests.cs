/*
 * Checks ApduObject against hand-written DLMS encodings, each a tag byte followed by the content.
 * Scalars are encoded and decoded; nested structures and arrays are also covered, and decoding
 * must consume exactly the bytes it reads from the list it is given. The file also pins the bytes
 * of both selective-access descriptors, the default initiate request and two forms of initiate
 * response.
 */
using Dlms.Client;
using Dlms.Client.Apdu;
using Dlms.Client.Types.Date;
using Xunit;

namespace PrinoFen.Tests.Client;

public class ApduTests
{
    private static byte[] Hex(string hex) => Convert.FromHexString(hex.Replace(" ", ""));

    /// <summary>
    /// Each row gives a type, the value in its .NET form and the expected bytes. Fixed-size types
    /// carry no length byte.
    /// </summary>
    public static IEnumerable<object?[]> DataTypes()
    {
        yield return new object?[] { DlmsDataType.None, null, "00" };
        yield return new object?[] { DlmsDataType.Boolean, true, "03 01" };
        // The length byte 0x10 counts bits, so 16 bits fill the two value bytes.
        yield return new object?[] { DlmsDataType.BitString, Hex("A5 C0"), "04 10 A5 C0" };
        // Signed values are big-endian two's complement: -2 as four bytes is FF FF FF FE.
        yield return new object?[] { DlmsDataType.DoubleLong, -2, "05 FF FF FF FE" };
        yield return new object?[] { DlmsDataType.DoubleLongUnsigned, 0x01020304u, "06 01 02 03 04" };
        yield return new object?[] { DlmsDataType.OctetString, Hex("01 02 03"), "09 03 01 02 03" };
        // Above 127 bytes the length takes the long form: 0x81 says that one length byte follows,
        // and 0xC8 is 200.
        yield return new object?[] { DlmsDataType.OctetString, Enumerable.Repeat((byte)0xAB, 200).ToArray(),
            "09 81 C8" + string.Concat(Enumerable.Repeat(" AB", 200)) };
        yield return new object?[] { DlmsDataType.VisibleString, Hex("4E 4D 45"), "0A 03 4E 4D 45" };
        yield return new object?[] { DlmsDataType.Utf8String, Hex("D0 96"), "0C 02 D0 96" };
        yield return new object?[] { DlmsDataType.Bcd, (byte)0x12, "0D 12" };
        yield return new object?[] { DlmsDataType.Int8, (sbyte)-1, "0F FF" };
        yield return new object?[] { DlmsDataType.Long, (short)-2, "10 FF FE" };
        yield return new object?[] { DlmsDataType.Unsigned, (byte)5, "11 05" };
        yield return new object?[] { DlmsDataType.LongUnsigned, (ushort)0x1234, "12 12 34" };
        yield return new object?[] { DlmsDataType.Int64, -2L, "14 FF FF FF FF FF FF FF FE" };
        yield return new object?[] { DlmsDataType.UInt64, 0x0102030405060708UL, "15 01 02 03 04 05 06 07 08" };
        yield return new object?[] { DlmsDataType.Enum, (byte)3, "16 03" };
        yield return new object?[] { DlmsDataType.Float32, 1.5f, "17 3F C0 00 00" };
        yield return new object?[] { DlmsDataType.Float64, -2.0, "18 C0 00 00 00 00 00 00 00" };
        // DateTime, Date and Time have fixed sizes of 12, 5 and 4 bytes, so no length byte follows
        // the tag.
        yield return new object?[] { DlmsDataType.DateTime, Hex("07 E8 03 0F 05 0C 1E 00 00 FF 4C 00"),
            "19 07 E8 03 0F 05 0C 1E 00 00 FF 4C 00" };
        yield return new object?[] { DlmsDataType.Date, Hex("07 E8 03 0F 05"), "1A 07 E8 03 0F 05" };
        yield return new object?[] { DlmsDataType.Time, Hex("0C 1E 00 00"), "1B 0C 1E 00 00" };
    }

    [Theory]
    [MemberData(nameof(DataTypes))]
    public void Data_EncodesAndDecodes(DlmsDataType type, object? value, string hex)
    {
        Assert.Equal(Hex(hex), new ApduObject(type, value).GetData());

        var data = new List<byte>(Hex(hex));
        // Decoding removes what it reads from the list, so the empty list checked below proves
        // that every byte was used.
        var decoded = new ApduObject(data);
        Assert.Equal(type, decoded.DataType);
        Assert.Equal(value, decoded.Value);
        Assert.Empty(data);
    }

    [Fact]
    public void Structure_NestsAndDecodingStopsAtItsEnd()
    {
        var value = new ApduObject(DlmsDataType.Structure, new ApduStructure(new List<ApduObject>
        {
            new(DlmsDataType.Unsigned, (byte)5),
            new(DlmsDataType.Array, new ApduStructure(new List<ApduObject>
            {
                new(DlmsDataType.LongUnsigned, (ushort)1),
                new(DlmsDataType.LongUnsigned, (ushort)2),
            })),
        }));
        // 02 02 opens a two-member structure: 11 05 is unsigned 5, and 01 02 opens a two-element
        // array of long-unsigned 1 and 2.
        var bytes = Hex("02 02 11 05 01 02 12 00 01 12 00 02");
        Assert.Equal(bytes, value.GetData());

        // The extra trailing 0xAA must survive decoding, which shows the parser stops at the end
        // of the outer structure.
        var data = new List<byte>(bytes) { 0xAA };
        var decoded = new ApduObject(data);
        Assert.Equal(new byte[] { 0xAA }, data);
        var structure = Assert.IsType<ApduStructure>(decoded.Value);
        Assert.Equal((byte)5, structure.Objects[0].Value);
        Assert.Equal(DlmsDataType.Array, structure.Objects[1].DataType);
        var array = Assert.IsType<ApduStructure>(structure.Objects[1].Value);
        Assert.Equal(new object[] { (ushort)1, (ushort)2 }, array.Objects.Select(o => o.Value));
    }

    [Fact]
    public void Enum_AcceptsEnumMembers()
    {
        // An enum member is written as its underlying number: Friday is 5, giving 16 05.
        Assert.Equal(Hex("16 05"), new ApduObject(DlmsDataType.Enum, DayOfWeek.Friday).GetData());
    }

    [Fact]
    public void Decode_UnsupportedTag_Throws()
    {
        // Tag 0x13 has no decoder, so the constructor throws rather than guessing a length.
        Assert.Throws<NotImplementedException>(() => new ApduObject(new List<byte>(Hex("13 00"))));
    }

    [Fact]
    public void SelectiveAccessByIndex_Bytes()
    {
        var descriptor = new CosemAttributeDescriptor(ObjectType.ProfileGeneric, "1.0.99.1.0.255", 2,
            new SelectiveAccessDescriptorByIndex(1, 10));
        // Bytes in order: class 7, logical name 1.0.99.1.0.255 (99 is 0x63), attribute 2, access
        // present (01), selector 2. Then comes a four-field structure: from entry 1, to entry 10,
        // from column 1 and to column 0.
        Assert.Equal(Hex("00 07 01 00 63 01 00 FF 02 01 02 02 04 06 00 00 00 01 06 00 00 00 0A 12 00 01 12 00 00"),
            descriptor.GetData());
    }

    [Fact]
    public void SelectiveAccessByRange_Bytes()
    {
        var from = new DlmsDateTime(new DateTime(2024, 3, 1, 0, 0, 0));
        var to = new DlmsDateTime(new DateTime(2024, 3, 2, 0, 0, 0));
        // After 01 and selector 02 comes a four-field structure. Its first field is the
        // restricting object: class 8, logical name 0.0.1.0.0.255, Int8 attribute 2 and data index
        // 0. The from and to dates follow as 12-byte octet strings, and the last field is an empty
        // array (01 00) of selected values.
        var expected = Hex("01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00 09 0C")
            .Concat(from.GetBytes()).Concat(Hex("09 0C")).Concat(to.GetBytes()).Concat(Hex("01 00"));
        Assert.Equal(expected, new SelectiveAccessDescriptorByRange(from, to).GetData());
    }

    [Fact]
    public void InitiateRequest_DefaultLnProposal()
    {
        // Bytes in order: initiate-request tag 01, three absent optional fields, DLMS version 6,
        // conformance block 5F 1F 04 00 with bits 00 1E 9D, and maximum PDU size FFFF.
        Assert.Equal(Hex("01 00 00 00 06 5F 1F 04 00 00 1E 9D FF FF"), new InitiateRequest(new DlmsSession()).GetData());
    }

    [Theory]
    [InlineData("08 00 06 5F 1F 04 00 00 18 1D 04 00 00 07")]
    [InlineData("08 01 05 06 5F 1F 04 00 00 18 1D 04 00 00 07")]
    public void InitiateResponse_Parse(string hex)
    {
        var response = new InitiateResponse(new List<byte>(Hex(hex)), new DlmsSession());
        Assert.Equal(Conformance.BlockTransferWithGetOrRead | Conformance.BlockTransferWithSetOrWrite |
            Conformance.Get | Conformance.Set | Conformance.SelectiveAccess | Conformance.Action, response.Conformance);
        Assert.Equal(0x0400, response.MaxPduSize);
    }
}
