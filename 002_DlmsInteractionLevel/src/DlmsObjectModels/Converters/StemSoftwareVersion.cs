/*
 * Splits a byte array into two four-part versions, each byte written as a decimal number: bytes 0
 * to 3 form one version and bytes 4 to 7 the other. An array of fewer than eight bytes throws.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class StemSoftwareVersion
    {
        public Version PuVersion { get; }

        public Version MiVersion { get; }

        public StemSoftwareVersion(byte[] hexStr)
        {
            string[] ver = hexStr.Select(bt => bt.ToString()).ToArray();

            MiVersion = Version.Parse(String.Join(".", ver[4..8]));
            PuVersion = Version.Parse(String.Join(".", ver[0..4]));
        }
    }
}
