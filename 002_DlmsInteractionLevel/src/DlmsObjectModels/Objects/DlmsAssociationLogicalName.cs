/*
 * Models an association object with a secret at attribute 7 and method 2. The secret is converted
 * between an octet string and ASCII text and is declared AuthenticatedReadWrite, while method 2
 * takes a raw byte array.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsAssociationLogicalName : DlmsObject
    {
        //0-0:40.0.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public DlmsAttribute<string> Secret { get; set; } = new DlmsAttribute<string>(DlmsDataType.OctetString, 7, new OctetStringToASCIITypeConverter(), AccessMode.AuthenticatedReadWrite);

        public override ObjectType ObjectType => ObjectType.AssociationLogicalNameClass;

        /// <summary>
        /// No converter is passed, so unlike Secret the argument is given as bytes rather than
        /// text.
        /// </summary>
        public DlmsMethod<byte[]> ChangeHLSSecret { get; set; } = new DlmsMethod<byte[]>(DlmsDataType.OctetString, 2, null, MethodAccessMode.Access);

        public DlmsAssociationLogicalName(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }
    }
}
