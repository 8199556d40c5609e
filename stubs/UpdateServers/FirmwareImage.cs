// Stand-in for the meter firmware server (a server that can't be had here): the firmware images it serves.
using System.Text;

namespace UpdateServers;

/// <summary>
/// Firmware images as the stand-ins know them: an image starts with its version, four bytes
/// (major, minor, build, revision) as the meter reports them in its software version; the rest is
/// filler. The meter stand-in takes the version from the image it activates.
/// </summary>
public static class FirmwareImage
{
    public static byte[] Make(Version version, int length)
    {
        var image = new byte[length];
        image[0] = (byte)version.Major;
        image[1] = (byte)version.Minor;
        image[2] = (byte)Math.Max(version.Build, 0);
        image[3] = (byte)Math.Max(version.Revision, 0);
        for (var i = 4; i < length; i++)
            image[i] = (byte)(i * 7 + 3);
        return image;
    }

    /// <summary>
    /// Intel HEX text of the image placed at <paramref name="address"/>: an extended linear address
    /// record wherever the upper 16 address bits change, data records of 16 bytes, the end-of-file record.
    /// </summary>
    public static string ToIntelHex(byte[] image, uint address = 0x08000000)
    {
        var text = new StringBuilder();
        uint? upper = null;
        for (var offset = 0; offset < image.Length; offset += 16)
        {
            var at = address + (uint)offset;
            if (upper != at >> 16)
            {
                upper = at >> 16;
                Record(text, 0, 0x04, new[] { (byte)(at >> 24), (byte)(at >> 16) });
            }
            Record(text, (ushort)at, 0x00, image.AsSpan(offset, Math.Min(16, image.Length - offset)).ToArray());
        }
        Record(text, 0, 0x01, Array.Empty<byte>());
        return text.ToString();
    }

    private static void Record(StringBuilder text, ushort address, byte type, byte[] data)
    {
        var bytes = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, type };
        bytes.AddRange(data);
        bytes.Add((byte)(-bytes.Sum(b => b)));
        text.Append(':').Append(Convert.ToHexString(bytes.ToArray())).Append('\n');
    }
}
