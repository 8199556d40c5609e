using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Interfaces;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Configuration.Interfaces;

/// <summary>
/// Ethernet settings: addresses, TCP port and mode, the HDLC setup of the port, the two client
/// sockets and the server-mode inactivity timeout.
/// </summary>
public partial class EthernetSettingsViewModel : BaseWriteGroupOperationSettingsViewModel
{
    private readonly EthernetService _service = new();

    [ObservableProperty]
    private bool _isControlsVisible = true;

    public ObservableMeterValueString MacAddress { get; } = new();
    public ObservableMeterValueString IpAddress { get; } = new();
    public ObservableMeterValueString MainDns { get; } = new();
    public ObservableMeterValueString AltDns { get; } = new();
    public ObservableMeterValueString SubnetMask { get; } = new();
    public ObservableMeterValueString GatewayAddress { get; } = new();
    public ObservableMeterValueUshort TcpPort { get; } = new();
    public ObservableMeterValueEthernetMode TcpMode { get; } = new();
    public ObservableMeterValueUshort InterCharacterTimeout { get; } = new();
    /// <summary>
    /// HDLC inactivity timeout of the port; the driver model calls it the inter-frame timeout.
    /// </summary>
    public ObservableMeterValueUshort InactivityTimeout { get; } = new();
    public ObservableMeterValueUshort DeviceAddress { get; } = new();
    /// <summary>
    /// TCP inactivity timeout while the meter acts as server.
    /// </summary>
    public ObservableMeterValueInt ServerInactivityTimeout { get; } = new();
    public ObservableEthernetSocketSetup Socket1 { get; } = new();
    public ObservableEthernetSocketSetup Socket2 { get; } = new();

    /// <summary>
    /// Setting the same driver again is ignored, so the Driver setter's effects run only when the
    /// driver actually changes.
    /// </summary>
    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver)
            return;

        Driver = driver;
    }

    /// <summary>
    /// With no meter manager or a failed read, every field keeps its previous value.
    /// </summary>
    public async Task Read()
    {
        if (MeterManager.Instance is not { } meterManager)
            return;
        var modelFromDevice = await _service.Update(meterManager);
        if (modelFromDevice is null)
            return;
        Init(modelFromDevice);
    }

    /// <summary>
    /// Returns false without calling the service when there is no meter manager.
    /// </summary>
    public async Task<bool> Write() => MeterManager.Instance is { } meterManager && await _service.Write(meterManager, GetModel());

    public void Init(EthernetModel model)
    {
        MacAddress.Init(model.MacAddress);
        IpAddress.Init(model.IpAdress);
        MainDns.Init(model.PrimaryDNSAddress);
        AltDns.Init(model.SecondaryDNSAddress);
        SubnetMask.Init(model.SubnetMask);
        GatewayAddress.Init(model.IpGatewayAdress);
        TcpPort.Init(model.Port);
        TcpMode.Init(model.Mode);
        InterCharacterTimeout.Init(model.HdlcSetup.InterCharachterTimeout);
        InactivityTimeout.Init(model.HdlcSetup.InterFrameTimeout);
        DeviceAddress.Init(model.HdlcSetup.DeviceAddress);
        // This is the TCP server timeout, not the HDLC one above; the two are easy to swap.
        ServerInactivityTimeout.Init(model.InactivityTimeout);
        Socket1.Init(model.FirstSocketSettings);
        Socket2.Init(model.SecondSocketSettings);
    }

    /// <summary>
    /// This must mirror Init field for field, so that a read followed by a write sends back
    /// unchanged values.
    /// </summary>
    public EthernetModel GetModel() => new()
    {
        MacAddress = MacAddress.GetModel(),
        IpAdress = IpAddress.GetModel(),
        PrimaryDNSAddress = MainDns.GetModel(),
        SecondaryDNSAddress = AltDns.GetModel(),
        SubnetMask = SubnetMask.GetModel(),
        IpGatewayAdress = GatewayAddress.GetModel(),
        Port = TcpPort.GetModel(),
        Mode = TcpMode.GetModel(),
        InactivityTimeout = ServerInactivityTimeout.GetModel(),
        HdlcSetup = new EthernetHdlcSetup
        {
            InterCharachterTimeout = InterCharacterTimeout.GetModel(),
            InterFrameTimeout = InactivityTimeout.GetModel(),
            DeviceAddress = DeviceAddress.GetModel()
        },
        FirstSocketSettings = Socket1.GetModel(),
        SecondSocketSettings = Socket2.GetModel()
    };
}
