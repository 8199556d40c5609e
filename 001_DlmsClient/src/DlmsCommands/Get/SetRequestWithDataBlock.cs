/*
 * Builds one block of a set request whose value is sent in data blocks. Each instance carries a
 * single DataBlockSA after the header.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;

namespace Dlms.Client.DlmsCommands.Get;

public class SetRequestWithDataBlock : BaseAPDU, ISetRequest
{
    public InvokeIdAndPriority InvokeIdAndPriority { get; } = new();
    public DataBlockSA Value { get; }

    public SetRequestWithDataBlock(DlmsSession session, ObjectType objectType, string obis, byte attributeIndex, DataBlockSA value)
    {
        Tag = CommandTag.SetRequest;
        // Sub-tag is the literal 3 held as a byte, not a CommandSubType member.
        SubTag = 3;
        Value = value;
    }

    public string GetDescription()
    {
        return $"SetRequest WithDataBlock {Value.BlockNumber}";
    }

    public byte SubTag { get; }

    public System.Collections.Generic.List<byte> GetData()
    {
        // Layout: tag, sub-tag 3, invoke-id/priority byte, then the block's bytes; no attribute
        // descriptor is written.
        var data = new System.Collections.Generic.List<byte> { (byte)Tag, SubTag, InvokeIdAndPriority.GetData() };
        data.AddRange(Value.GetData());
        return data;
    }
}
