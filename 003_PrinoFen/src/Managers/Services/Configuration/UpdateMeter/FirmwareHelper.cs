/*
 * Turns a firmware file into the raw image bytes sent to the meter. Names ending in "hex" are run
 * through the IntelHex parser and their data records are joined in order; any other name returns
 * the bytes unchanged.
 */
using IntelHex;
using System.Collections.Generic;
using System.IO;

namespace PrinoFen.Managers.Services.Configuration.UpdateMeter
{
    static class FirmwareHelper
    {
        public static byte[] ParseFirmware(this UserKeyEncryptionData data, string fileFormat)
            => ParseFirmware(fileFormat, data.Data);

        public static byte[] ParseFirmware(string name, byte[] data)
        {
            // EndsWith here is case-sensitive, so a name ending in "HEX" takes the else branch and
            // is passed through unparsed.
            if (name.EndsWith("hex"))
            {
                using (var ms = new MemoryStream(data))
                {
                    var parser = new Parser(ms);
                    var listener = new HexDataListener();
                    parser.SetDataListener(listener);
                    parser.Parse();
                    return listener.bytes.ToArray();
                }
            }
            else
                return data;
        }
    }

    public class HexDataListener : IDataListener
    {
        public List<byte> bytes = new List<byte>();

        /// <summary>
        /// The address is ignored, so records are appended in the order the parser reports them and
        /// gaps between addresses are not filled.
        /// </summary>
        public void Data(uint address, byte[] data)
        {
            bytes.AddRange(data);
        }

        public void Eof()
        {
        }
    }
}
