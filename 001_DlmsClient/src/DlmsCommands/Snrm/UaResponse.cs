using Dlms.Client.Extensions;

namespace Dlms.Client.DlmsCommands.Snrm;

/// <summary>
/// UA answer to SNRM with the link parameters the meter accepted.
/// The meter states them from its own side, so its receive values are what the client
/// may transmit and its transmit values are what the client receives.
/// Without an information field the HDLC defaults apply.
/// </summary>
public class UaResponse : IDlmsResponse
{
    public ushort MaxInfoTransmit { get; } = DlmsSession.DefaultMaxInfoTransmit;

    public ushort MaxInfoRecieve { get; } = DlmsSession.DefaultMaxInfoRecieve;

    public uint WindowSizeTransmit { get; } = DlmsSession.DefaultWindowSizeTransmit;

    public uint WindowSizeRecieve { get; } = DlmsSession.DefaultWindowSizeRecieve;

    /// <param name="info">Information field of the UA frame, possibly empty</param>
    public UaResponse(IList<byte> info)
    {
        if (info.Count == 0)
        {
            return;
        }

        // Format identifier 0x81 and group identifier 0x80, then the group length.
        info.Pop();
        info.Pop();
        int length = info.Pop();
        while (length > 0 && info.Count > 0)
        {
            var id = info.Pop();
            var size = info.Pop();
            uint value = 0;
            for (int i = 0; i < size; i++)
            {
                value = (value << 8) | info.Pop();
            }
            length -= size + 2;

            switch (id)
            {
                case 0x05:
                    MaxInfoRecieve = (ushort)value;
                    break;
                case 0x06:
                    MaxInfoTransmit = (ushort)value;
                    break;
                case 0x07:
                    WindowSizeRecieve = value;
                    break;
                case 0x08:
                    WindowSizeTransmit = value;
                    break;
            }
        }
    }
}
