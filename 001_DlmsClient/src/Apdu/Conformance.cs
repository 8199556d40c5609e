namespace Dlms.Client.Apdu;

/// <summary>
/// xDLMS conformance block. Each value is its wire bit: bit n of the 24-bit BIT STRING is
/// 0x800000 >> n, so the three bytes on the wire are the value itself.
/// </summary>
[Flags]
public enum Conformance
{
    None = 0,
    GeneralProtection = 0x400000,
    GeneralBlockTransfer = 0x200000,
    Read = 0x100000,
    Write = 0x080000,
    UnconfirmedWrite = 0x040000,
    DeltaValueEncoding = 0x020000,
    Attribute0SupportedWithSet = 0x008000,
    PriorityMgmtSupported = 0x004000,
    Attribute0SupportedWithGet = 0x002000,
    BlockTransferWithGetOrRead = 0x001000,
    BlockTransferWithSetOrWrite = 0x000800,
    BlockTransferWithAction = 0x000400,
    MultipleReferences = 0x000200,
    InformationReport = 0x000100,
    DataNotification = 0x000080,
    Access = 0x000040,
    ParameterizedAccess = 0x000020,
    Get = 0x000010,
    Set = 0x000008,
    SelectiveAccess = 0x000004,
    EventNotification = 0x000002,
    Action = 0x000001,
}
