namespace Dlms.Client.DataLinkLayer.HdlcProtocol;

/// <summary>
/// HDLC frame check sequence (FCS-16, CRC-16/X-25).
/// </summary>
public static class HdlcCrcCalculator
{
    /// <summary>
    /// Calculates the FCS of data. The result is byte-swapped: the frame writes it high byte first,
    /// which puts the FCS on the wire low byte first as HDLC requires.
    /// For example, A0 07 03 21 93 gives 0x0F01 (wire 0F 01).
    /// </summary>
    public static ushort CalculateCRC(byte[] data)
    {
        ushort crc = 0xFFFF;
        foreach (var b in data)
        {
            crc ^= b;
            for (int i = 0; i < 8; i++)
            {
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0x8408) : (ushort)(crc >> 1);
            }
        }
        crc ^= 0xFFFF;
        return (ushort)((crc << 8) | (crc >> 8));
    }
}
