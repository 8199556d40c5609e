using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;

namespace Dlms.Client.DlmsCommands.Get;

/// <summary>
/// Get-Request-Next: asks for the block after the one last received.
/// </summary>
public class GetRequestNext : BaseAPDU
{
    public InvokeIdAndPriority InvokeIdAndPriority { get; } = new();
    public CommandSubType SubTag { get; }

    /// <summary>
    /// Number of the last block received
    /// </summary>
    public uint BlockNumber { get; }

    public GetRequestNext(DlmsSession session, uint blockNumber)
    {
        Tag = CommandTag.GetRequest;
        SubTag = CommandSubType.NextDataBlock;
        BlockNumber = blockNumber;
    }

    public string GetDescription()
    {
        return $"GetRequest Next {BlockNumber}";
    }

    public List<byte> GetData()
    {
        var data = new List<byte> { (byte)Tag, (byte)SubTag, InvokeIdAndPriority.GetData() };
        data.AddUint32ValueWithoutSize(BlockNumber);
        return data;
    }
}
