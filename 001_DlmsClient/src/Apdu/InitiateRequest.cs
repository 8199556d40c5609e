using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsCommands;

namespace Dlms.Client.Apdu;

/// <summary>
/// xDLMS InitiateRequest carried in the AARQ user information.
/// </summary>
public class InitiateRequest
{
    public const byte DlmsVersion = 6;

    public Conformance ProposedConformance { get; }
    public ushort MaxPduSize { get; }

    public InitiateRequest(DlmsSession session)
    {
        ProposedConformance = session.ProposedConformance;
        MaxPduSize = session.MaxPduSize;
    }

    /// <summary>
    /// Tag, no dedicated key, response-allowed default, no quality of service, DLMS version 6,
    /// conformance block 5F 1F 04 00 + 3 bytes, client max receive PDU size.
    /// </summary>
    public List<byte> GetData()
    {
        var data = new List<byte> { (byte)CommandTag.InitiateRequest, 0x00, 0x00, 0x00, DlmsVersion, 0x5F, 0x1F, 0x04, 0x00 };
        var conformance = (int)ProposedConformance;
        data.Add((byte)(conformance >> 16));
        data.Add((byte)(conformance >> 8));
        data.Add((byte)conformance);
        data.AddUint16ValueWithoutSize(MaxPduSize);
        return data;
    }
}
