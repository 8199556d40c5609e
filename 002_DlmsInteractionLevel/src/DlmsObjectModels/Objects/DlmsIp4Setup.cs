/*
 * Models an IPv4 setup object with five addresses at attributes 3, 6, 7, 9 and 10: the device
 * address, subnet mask, gateway and two DNS servers. Each is declared as a 32-bit unsigned number
 * and exposed as a string through UIntToIPTypeConverter, and all are AuthenticatedReadWrite.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsIp4Setup : DlmsObject
    {
        //0-0:25.1.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.Ip4Setup;
        /// <summary>
        /// The property is typed string although the declared data type is DoubleLongUnsigned, so
        /// the text form depends on UIntToIPTypeConverter. These setters are public, unlike those
        /// of the other setup objects here.
        /// </summary>
        public DlmsAttribute<string> IPAddress { get; set; } = new DlmsAttribute<string>(DlmsDataType.DoubleLongUnsigned, 3, new UIntToIPTypeConverter(), AccessMode.AuthenticatedReadWrite);
        public DlmsAttribute<string> SubnetMask { get; set; } = new DlmsAttribute<string>(DlmsDataType.DoubleLongUnsigned, 6, new UIntToIPTypeConverter(), AccessMode.AuthenticatedReadWrite);
        public DlmsAttribute<string> GatewayIPAddress { get; set; } = new DlmsAttribute<string>(DlmsDataType.DoubleLongUnsigned, 7, new UIntToIPTypeConverter(), AccessMode.AuthenticatedReadWrite);
        public DlmsAttribute<string> PrimaryDNSAddress { get; set; } = new DlmsAttribute<string>(DlmsDataType.DoubleLongUnsigned, 9, new UIntToIPTypeConverter(), AccessMode.AuthenticatedReadWrite);
        public DlmsAttribute<string> SecondaryDNSAddress { get; set; } = new DlmsAttribute<string>(DlmsDataType.DoubleLongUnsigned, 10, new UIntToIPTypeConverter(), AccessMode.AuthenticatedReadWrite);

        public DlmsIp4Setup(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

    }
}
