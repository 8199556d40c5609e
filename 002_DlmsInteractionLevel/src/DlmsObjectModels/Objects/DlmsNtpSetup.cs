/*
 * Models an NTP setup object with its activation flag, server address and port, all read-only
 * attributes, plus a time synchronization method. The address arrives as an octet string and the
 * converter turns it into ASCII text.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

using Type = Dlms.Client.Apdu.ObjectType;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsNtpSetup : DlmsObject
    {
        public override string Obis { get; set; }

        public override Client.DlmsObjectModels.SpodesObject SpodesObject { get; set; }

        /// <summary>
        /// Type is the alias for the client APDU ObjectType declared in the usings.
        /// </summary>
        public override Type ObjectType { get => Type.NtpSetup; }

        public DlmsAttribute<bool> Activated { get; internal set; } = new DlmsAttribute<bool>(Client.Apdu.DlmsDataType.Boolean, 2, null, AccessMode.Read);
        public DlmsAttribute<string> ServerAddress { get; internal set; } = new DlmsAttribute<string>(Client.Apdu.DlmsDataType.OctetString, 3, new OctetStringToASCIITypeConverter(), AccessMode.Read);
        /// <summary>
        /// Port is attribute 4, a 16-bit unsigned value.
        /// </summary>
        public DlmsAttribute<ushort> Port { get; internal set; } = new DlmsAttribute<ushort>(Client.Apdu.DlmsDataType.LongUnsigned, 4, null, AccessMode.Read);
        /// <summary>
        /// SyncTime is method 1 with a Null argument, run through the base Execute or
        /// ExecuteWithReconnect.
        /// </summary>
        public DlmsMethod SyncTime { get; internal set; } = new DlmsMethod(Client.Apdu.DlmsDataType.Null, 1, MethodAccessMode.Access);

        public DlmsNtpSetup(string obis, Client.DlmsObjectModels.SpodesObject spodesObject)
        {
            this.Obis = obis;
            this.SpodesObject = spodesObject;
        }
    }
}
