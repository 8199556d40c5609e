namespace Dlms.Client.Apdu;

/// <summary>
/// A-XDR type tags of the COSEM Data choice; aliases share the tag value.
/// </summary>
public enum DlmsDataType : byte
{
    None = 0,
    NullData = None,
    Null = None,
    NoData = None,
    Array = 1,
    Structure = 2,
    Boolean = 3,
    BitString = 4,
    DoubleLong = 5,
    Int32 = DoubleLong,
    DoubleLongUnsigned = 6,
    UInt32 = DoubleLongUnsigned,
    OctetString = 9,
    VisibleString = 10,
    String = VisibleString,
    Utf8String = 12,
    Bcd = 13,
    Int8 = 15,
    Long = 16,
    Int16 = Long,
    Unsigned = 17,
    UInt8 = Unsigned,
    LongUnsigned = 18,
    UInt16 = LongUnsigned,
    CompactArray = 19,
    Int64 = 20,
    UInt64 = 21,
    Enum = 22,
    Float32 = 23,
    Float64 = 24,
    DateTime = 25,
    Date = 26,
    Time = 27,
}
