namespace Dlms.Client.DlmsCommands.Snrm;

/// <summary>
/// SNRM: opens the HDLC link and proposes the link parameters.
/// </summary>
public class SnrmCommand : IDlmsCommand
{
    public SnrmCommand(DlmsSession session)
    {
    }

    public string GetDescription()
    {
        return "SNRM command";
    }

    /// <summary>
    /// HDLC parameter negotiation field: format 0x81, group 0x80, group length, then
    /// max info length transmit (05) and receive (06), window size transmit (07) and receive (08).
    /// </summary>
    public List<byte> GetFrame()
    {
        var parameters = new List<byte>();
        AddParameter(parameters, 0x05, DlmsSession.DefaultMaxInfoTransmit);
        AddParameter(parameters, 0x06, DlmsSession.DefaultMaxInfoRecieve);
        parameters.Add(0x07);
        parameters.Add(4);
        parameters.AddUint32ValueWithoutSize(DlmsSession.DefaultWindowSizeTransmit);
        parameters.Add(0x08);
        parameters.Add(4);
        parameters.AddUint32ValueWithoutSize(DlmsSession.DefaultWindowSizeRecieve);

        var result = new List<byte> { 0x81, 0x80, (byte)parameters.Count };
        result.AddRange(parameters);
        return result;
    }

    private static void AddParameter(List<byte> data, byte id, ushort value)
    {
        data.Add(id);
        if (value <= 0xFF)
        {
            data.Add(1);
            data.Add((byte)value);
        }
        else
        {
            data.Add(2);
            data.AddUint16ValueWithoutSize(value);
        }
    }
}
