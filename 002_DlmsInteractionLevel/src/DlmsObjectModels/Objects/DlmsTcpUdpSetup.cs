/*
 * Models a TCP/UDP setup object with the port as attribute 2 and the inactivity timeout as
 * attribute 6. Both go over the wire as UInt16, and both need authenticated access to read and
 * write. The constructor only stores the OBIS code and SpodesObject.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    /// <summary>
    /// Настройка параметров сети
    /// </summary>
    public class DlmsTcpUdpSetup : DlmsObject
    {
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.TcpUdpSetup;

        /// <summary>
        /// Входящий порт WAN
        /// </summary>
        public DlmsAttribute<ushort> Port { get; internal set; } = new(DlmsDataType.
            UInt16, 2, null, AccessMode.AuthenticatedReadWrite);

        /// <summary>
        /// Таймаут бездействия
        /// </summary>
        public DlmsAttribute<int> InactivityTimeout { get; internal set; } = new(DlmsDataType.
            UInt16, 6, null, AccessMode.AuthenticatedReadWrite);

        public DlmsTcpUdpSetup(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

    }
}
