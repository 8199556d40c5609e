// Stand-in for the IntelHex package, which no registry here serves: reads Intel HEX records from a stream.
using System.Globalization;

namespace IntelHex;

/// <summary>
/// Reads Intel HEX text (one record per line, ":LLAAAATT…CC") and reports data records with their
/// absolute address, taking extended segment (02) and extended linear (04) address records into
/// account. Stops at the end-of-file record (01). A bad line, a wrong checksum or a missing
/// end-of-file record throws <see cref="InvalidDataException"/>.
/// </summary>
public class Parser
{
    private const byte DataRecord = 0x00;
    private const byte EndOfFileRecord = 0x01;
    private const byte ExtendedSegmentAddressRecord = 0x02;
    private const byte StartSegmentAddressRecord = 0x03;
    private const byte ExtendedLinearAddressRecord = 0x04;
    private const byte StartLinearAddressRecord = 0x05;

    private readonly Stream _stream;
    private IDataListener? _listener;

    public Parser(Stream stream)
    {
        _stream = stream;
    }

    public void SetDataListener(IDataListener listener)
    {
        _listener = listener;
    }

    public void Parse()
    {
        using var reader = new StreamReader(_stream, leaveOpen: true);
        uint baseAddress = 0;
        var lineNumber = 0;
        string? line;

        while ((line = reader.ReadLine()) != null)
        {
            lineNumber++;
            line = line.Trim();
            if (line.Length == 0)
                continue;

            var record = ReadRecord(line, lineNumber);
            var type = record[3];
            var length = record[0];
            var offset = (uint)(record[1] << 8 | record[2]);
            var data = record.AsSpan(4, length);

            switch (type)
            {
                case DataRecord:
                    _listener?.Data(baseAddress + offset, data.ToArray());
                    break;
                case EndOfFileRecord:
                    CheckLength(length, 0, lineNumber);
                    _listener?.Eof();
                    return;
                case ExtendedSegmentAddressRecord:
                    CheckLength(length, 2, lineNumber);
                    baseAddress = (uint)(data[0] << 8 | data[1]) << 4;
                    break;
                case ExtendedLinearAddressRecord:
                    CheckLength(length, 2, lineNumber);
                    baseAddress = (uint)(data[0] << 8 | data[1]) << 16;
                    break;
                case StartSegmentAddressRecord:
                case StartLinearAddressRecord:
                    // The execution start address does not place any data.
                    CheckLength(length, 4, lineNumber);
                    break;
                default:
                    throw new InvalidDataException($"Intel HEX line {lineNumber}: unknown record type {type:X2}.");
            }
        }

        throw new InvalidDataException("Intel HEX: no end-of-file record.");
    }

    /// <summary>
    /// Turns one line into its bytes (count, address high, address low, type, data…, checksum)
    /// after checking the start code, the length and the checksum.
    /// </summary>
    private static byte[] ReadRecord(string line, int lineNumber)
    {
        if (line[0] != ':' || line.Length < 11 || line.Length % 2 == 0)
            throw new InvalidDataException($"Intel HEX line {lineNumber}: not a record.");

        var bytes = new byte[(line.Length - 1) / 2];
        for (var i = 0; i < bytes.Length; i++)
        {
            if (!byte.TryParse(line.AsSpan(1 + i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                throw new InvalidDataException($"Intel HEX line {lineNumber}: not a hexadecimal digit.");
        }

        if (bytes.Length != bytes[0] + 5)
            throw new InvalidDataException($"Intel HEX line {lineNumber}: byte count {bytes[0]} does not match the record.");

        byte sum = 0;
        foreach (var b in bytes)
            sum += b;
        if (sum != 0)
            throw new InvalidDataException($"Intel HEX line {lineNumber}: wrong checksum.");

        return bytes;
    }

    private static void CheckLength(int length, int expected, int lineNumber)
    {
        if (length != expected)
            throw new InvalidDataException($"Intel HEX line {lineNumber}: the record needs {expected} data bytes, not {length}.");
    }
}
