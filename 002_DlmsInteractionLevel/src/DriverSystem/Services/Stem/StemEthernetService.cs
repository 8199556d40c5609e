/*
 * Copies the meter's Ethernet configuration into an EthernetModel and back, one DLMS object at a
 * time, each looked up in dlmsManager.Objects by its SpodesObject id. Read and Write walk the
 * objects in the same order. ReadSocket and WriteSocket serve both client sockets with only the
 * object ids changed, so the two sockets are handled identically. Every step is awaited before the
 * next, so attributes go over the same manager one after another. A caller gets either a complete
 * model or null from Read, and true or false from Write.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

/// <summary>
/// Ethernet settings: MAC, TCP/UDP and IPv4 setups of the meter, the two client sockets (each a
/// TCP/UDP setup for the remote port and an IPv4 setup for the remote address), the HDLC setup and
/// the mode. Objects the meter lacks are skipped; any failed read or write ends the call.
/// </summary>
public class StemEthernetService : IEthernetService
{
    /// <summary>
    /// Builds a fresh model and hands each read the matching field of it, so fields of objects the
    /// meter lacks keep the values the new EthernetModel starts with.
    /// </summary>
    public async Task<EthernetModel> Read(DlmsManager dlmsManager)
    {
        var result = new EthernetModel();

        // The is { } pattern both tests for null and binds the object, so a missing object skips
        // its block instead of failing.
        if (dlmsManager.Objects.GetObject<DlmsMacAddressSetup>(SpodesObject.EthernetMac) is { } mac)
        {
            // Returning null drops everything read so far; the caller cannot tell which object
            // failed.
            if (!await mac.MacAddress.Read(mac, dlmsManager, result.MacAddress))
                return null;
        }

        // The meter's own TCP/UDP setup: port first, then inactivity timeout; the timeout is not
        // read if the port read fails.
        if (dlmsManager.Objects.GetObject<DlmsTcpUdpSetup>(SpodesObject.EthernetTcpUdpSetup) is { } tcpUdp)
        {
            if (!await tcpUdp.Port.Read(tcpUdp, dlmsManager, result.Port))
                return null;
            if (!await tcpUdp.InactivityTimeout.Read(tcpUdp, dlmsManager, result.InactivityTimeout))
                return null;
        }

        // Five IPv4 attributes in fixed order: address, gateway, mask, primary and secondary DNS.
        if (dlmsManager.Objects.GetObject<DlmsIp4Setup>(SpodesObject.EthernetIp4Setup) is { } ip4)
        {
            if (!await ip4.IPAddress.Read(ip4, dlmsManager, result.IpAdress))
                return null;
            if (!await ip4.GatewayIPAddress.Read(ip4, dlmsManager, result.IpGatewayAdress))
                return null;
            if (!await ip4.SubnetMask.Read(ip4, dlmsManager, result.SubnetMask))
                return null;
            if (!await ip4.PrimaryDNSAddress.Read(ip4, dlmsManager, result.PrimaryDNSAddress))
                return null;
            if (!await ip4.SecondaryDNSAddress.Read(ip4, dlmsManager, result.SecondaryDNSAddress))
                return null;
        }

        // Socket 1 and socket 2 differ only in the object ids given to the shared helper; a false
        // from it becomes null here.
        if (!await ReadSocket(dlmsManager, SpodesObject.EthernetSocket1TcpUdpSetup, SpodesObject.EthernetSocket1Ip4Setup, result.FirstSocketSettings))
            return null;
        if (!await ReadSocket(dlmsManager, SpodesObject.EthernetSocket2TcpUdpSetup, SpodesObject.EthernetSocket2Ip4Setup, result.SecondSocketSettings))
            return null;

        // HDLC setup of the Ethernet channel, read into the nested HdlcSetup part of the model.
        if (dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.EthernetHdlcSettings) is { } hdlc)
        {
            // As for GSM, the HDLC inactivity timeout is the model's inter-frame timeout.
            if (!await hdlc.InterCharachterTimeout.Read(hdlc, dlmsManager, result.HdlcSetup.InterCharachterTimeout))
                return null;
            if (!await hdlc.InactivityTimeout.Read(hdlc, dlmsManager, result.HdlcSetup.InterFrameTimeout))
                return null;
            if (!await hdlc.DeviceAddress.Read(hdlc, dlmsManager, result.HdlcSetup.DeviceAddress))
                return null;
        }

        // The mode is a single byte data object.
        if (dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.EthernetMode) is { } mode)
        {
            if (!await mode.Value.Read(mode, dlmsManager, result.Mode))
                return null;
        }

        return result;
    }

    /// <summary>
    /// Reads one client socket from two independent objects; each may be missing, and with both
    /// missing it returns true and leaves the socket model as it was.
    /// </summary>
    private static async Task<bool> ReadSocket(DlmsManager dlmsManager, SpodesObject tcpUdpObject, SpodesObject ip4Object, EthernetSocketSetup socket)
    {
        if (dlmsManager.Objects.GetObject<DlmsTcpUdpSetup>(tcpUdpObject) is { } tcpUdp)
        {
            if (!await tcpUdp.Port.Read(tcpUdp, dlmsManager, socket.PortOfRemoteServer))
                return false;
            if (!await tcpUdp.InactivityTimeout.Read(tcpUdp, dlmsManager, socket.TcpInactivityTimeoutOfRemote))
                return false;
        }

        if (dlmsManager.Objects.GetObject<DlmsIp4Setup>(ip4Object) is { } ip4)
        {
            // Only the address is read from the socket's IPv4 setup; its gateway, mask and DNS
            // attributes are not used for sockets.
            if (!await ip4.IPAddress.Read(ip4, dlmsManager, socket.IpAdressOfRemoteServer))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Writes in the order of Read. Earlier writes stay on the meter when a later one fails.
    /// </summary>
    public async Task<bool> Write(DlmsManager dlmsManager, EthernetModel model)
    {
        // Each write is given the model field that Read fills for the same attribute, so a model
        // from Read can be written back unchanged.
        if (dlmsManager.Objects.GetObject<DlmsMacAddressSetup>(SpodesObject.EthernetMac) is { } mac)
        {
            if (!await mac.MacAddress.WriteIfAvailable(mac, dlmsManager, model.MacAddress))
                return false;
        }

        if (dlmsManager.Objects.GetObject<DlmsTcpUdpSetup>(SpodesObject.EthernetTcpUdpSetup) is { } tcpUdp)
        {
            if (!await tcpUdp.Port.WriteIfAvailable(tcpUdp, dlmsManager, model.Port))
                return false;
            if (!await tcpUdp.InactivityTimeout.WriteIfAvailable(tcpUdp, dlmsManager, model.InactivityTimeout))
                return false;
        }

        if (dlmsManager.Objects.GetObject<DlmsIp4Setup>(SpodesObject.EthernetIp4Setup) is { } ip4)
        {
            if (!await ip4.IPAddress.WriteIfAvailable(ip4, dlmsManager, model.IpAdress))
                return false;
            if (!await ip4.GatewayIPAddress.WriteIfAvailable(ip4, dlmsManager, model.IpGatewayAdress))
                return false;
            if (!await ip4.SubnetMask.WriteIfAvailable(ip4, dlmsManager, model.SubnetMask))
                return false;
            if (!await ip4.PrimaryDNSAddress.WriteIfAvailable(ip4, dlmsManager, model.PrimaryDNSAddress))
                return false;
            if (!await ip4.SecondaryDNSAddress.WriteIfAvailable(ip4, dlmsManager, model.SecondaryDNSAddress))
                return false;
        }

        // The same socket ids as in Read, in the same order.
        if (!await WriteSocket(dlmsManager, SpodesObject.EthernetSocket1TcpUdpSetup, SpodesObject.EthernetSocket1Ip4Setup, model.FirstSocketSettings))
            return false;
        if (!await WriteSocket(dlmsManager, SpodesObject.EthernetSocket2TcpUdpSetup, SpodesObject.EthernetSocket2Ip4Setup, model.SecondSocketSettings))
            return false;

        if (dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.EthernetHdlcSettings) is { } hdlc)
        {
            if (!await hdlc.InterCharachterTimeout.WriteIfAvailable(hdlc, dlmsManager, model.HdlcSetup.InterCharachterTimeout))
                return false;
            // The model's inter-frame timeout goes to the HDLC inactivity timeout, mirroring Read.
            if (!await hdlc.InactivityTimeout.WriteIfAvailable(hdlc, dlmsManager, model.HdlcSetup.InterFrameTimeout))
                return false;
            if (!await hdlc.DeviceAddress.WriteIfAvailable(hdlc, dlmsManager, model.HdlcSetup.DeviceAddress))
                return false;
        }

        if (dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.EthernetMode) is { } mode)
        {
            if (!await mode.Value.WriteIfAvailable(mode, dlmsManager, model.Mode))
                return false;
        }

        // True also when none of the objects exist, since every block is then skipped.
        return true;
    }

    /// <summary>
    /// Write counterpart of ReadSocket: remote port, TCP inactivity timeout, then remote address;
    /// true when both objects are missing.
    /// </summary>
    private static async Task<bool> WriteSocket(DlmsManager dlmsManager, SpodesObject tcpUdpObject, SpodesObject ip4Object, EthernetSocketSetup socket)
    {
        if (dlmsManager.Objects.GetObject<DlmsTcpUdpSetup>(tcpUdpObject) is { } tcpUdp)
        {
            if (!await tcpUdp.Port.WriteIfAvailable(tcpUdp, dlmsManager, socket.PortOfRemoteServer))
                return false;
            if (!await tcpUdp.InactivityTimeout.WriteIfAvailable(tcpUdp, dlmsManager, socket.TcpInactivityTimeoutOfRemote))
                return false;
        }

        if (dlmsManager.Objects.GetObject<DlmsIp4Setup>(ip4Object) is { } ip4)
        {
            if (!await ip4.IPAddress.WriteIfAvailable(ip4, dlmsManager, socket.IpAdressOfRemoteServer))
                return false;
        }

        return true;
    }
}
