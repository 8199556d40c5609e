/*
 * Groups Ethernet-related settings into one response object: addresses, port, timeouts and DNS
 * entries as MeterValue wrappers, plus two remote-socket setups and an HDLC setup. Every property
 * starts as a new instance, so a freshly created model has no null branches and callers can fill
 * its parts one at a time.
 */
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models
{
    public class EthernetHdlcSetup
    {
        public MeterValue<ushort> InterCharachterTimeout { get; set; } = new MeterValue<ushort>();
        public MeterValue<ushort> InterFrameTimeout { get; set; } = new MeterValue<ushort>();
        public MeterValue<ushort> DeviceAddress { get; set; } = new MeterValue<ushort>();
    }

    /// <summary>
    /// Derives from BaseServiceResponse, so it can be returned wherever that base type is expected.
    /// The HDLC and socket classes in this file are plain classes without that base.
    /// </summary>
    public class EthernetModel : BaseServiceResponse
    {
        public MeterValue<string> MacAddress { get; set; } = new MeterValue<string>();
        public MeterValue<ushort> Port { get; set; } = new MeterValue<ushort>();
        public MeterValue<int> InactivityTimeout { get; set; } = new MeterValue<int>();
        public MeterValue<string> IpAdress { get; set; } = new MeterValue<string>();
        public MeterValue<string> IpGatewayAdress { get; set; } = new MeterValue<string>();
        public MeterValue<string> SubnetMask { get; set; } = new MeterValue<string>();
        public MeterValue<string> PrimaryDNSAddress { get; set; } = new MeterValue<string>();
        public MeterValue<string> SecondaryDNSAddress { get; set; } = new MeterValue<string>();
        public MeterValue<byte> Mode { get; set; } = new MeterValue<byte>();
        /// <summary>
        /// The two socket setups are separate instances, each with its own remote address, port and
        /// TCP inactivity timeout. Editing one never changes the other.
        /// </summary>
        public EthernetSocketSetup FirstSocketSettings { get; set; } = new EthernetSocketSetup();
        public EthernetSocketSetup SecondSocketSettings { get; set; } = new EthernetSocketSetup();
        public EthernetHdlcSetup HdlcSetup { get; set; } = new EthernetHdlcSetup();
    }

    public class EthernetSocketSetup
    {
        public MeterValue<string> IpAdressOfRemoteServer { get; set; } = new MeterValue<string>();
        public MeterValue<ushort> PortOfRemoteServer { get; set; } = new MeterValue<ushort>();
        public MeterValue<int> TcpInactivityTimeoutOfRemote { get; set; } = new MeterValue<int>();
    }
}
