/*
 * Models a GPRS modem setup object with a single attribute: the access point name at index 2,
 * carried as an octet string and converted to ASCII text.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsGprsSetup : DlmsObject
    {
        //0-0:25.4.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.GPRSModemSetup;
        /// <summary>
        /// Declared AuthenticatedReadWrite, and the setter is internal, so outside code cannot
        /// replace the attribute.
        /// </summary>
        public DlmsAttribute<string> APN { get; internal set; } = new DlmsAttribute<string>(DlmsDataType.OctetString, 2, new OctetStringToASCIITypeConverter(), AccessMode.AuthenticatedReadWrite);

        public DlmsGprsSetup(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }
    }
}
