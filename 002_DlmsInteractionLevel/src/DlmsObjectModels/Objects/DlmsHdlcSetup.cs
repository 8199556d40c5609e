/*
 * Models an HDLC setup object with four AuthenticatedReadWrite attributes: communication speed as
 * a BaudRate enum at index 2, and three unsigned 16-bit values at 7, 8 and 9 for inter-character
 * timeout, inactivity timeout and device address.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsHdlcSetup : DlmsObject
    {
        //0-0:22.0.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.HdlcSetup;

        /// <summary>
        /// None of these attributes has a converter, and all setters are internal.
        /// </summary>
        public DlmsAttribute<BaudRate> CommunicationSpeed { get; internal set; } = new DlmsAttribute<BaudRate>(DlmsDataType.Enum, 2, null, AccessMode.AuthenticatedReadWrite);
        public DlmsAttribute<ushort> InterCharachterTimeout { get; internal set; } = new DlmsAttribute<ushort>(DlmsDataType.LongUnsigned, 7, null, AccessMode.AuthenticatedReadWrite);
        public DlmsAttribute<ushort> InactivityTimeout { get; internal set; } = new DlmsAttribute<ushort>(DlmsDataType.LongUnsigned, 8, null, AccessMode.AuthenticatedReadWrite);
        public DlmsAttribute<ushort> DeviceAddress { get; internal set; } = new DlmsAttribute<ushort>(DlmsDataType.LongUnsigned, 9, null, AccessMode.AuthenticatedReadWrite);

        public DlmsHdlcSetup(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }
    }
}
