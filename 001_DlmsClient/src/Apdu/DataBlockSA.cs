using Dlms.Client.DlmsCommands;

namespace Dlms.Client.Apdu;

/// <summary>
/// DataBlock-SA of a block-wise SET: last-block flag, block number, raw bytes of the value.
/// </summary>
public class DataBlockSA
{
    public bool LastBlock { get; }
    public uint BlockNumber { get; }
    public byte[] RawData { get; }

    public DataBlockSA(bool lastBlock, uint blockNumber, byte[] rawData)
    {
        LastBlock = lastBlock;
        BlockNumber = blockNumber;
        RawData = rawData;
    }

    public List<byte> GetData()
    {
        var data = new List<byte> { LastBlock ? (byte)1 : (byte)0 };
        data.AddUint32ValueWithoutSize(BlockNumber);
        HdlcDataHelper.AddLength(data, RawData.Length);
        data.AddRange(RawData);
        return data;
    }
}
