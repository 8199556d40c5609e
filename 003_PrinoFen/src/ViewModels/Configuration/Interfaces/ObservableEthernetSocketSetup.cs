/*
 * Wraps an EthernetSocketSetup model as three observable values for the remote server address,
 * port and TCP inactivity timeout. Init fills them from a model, and GetModel builds a new model
 * back from them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.ViewModels.Shared;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace PrinoFen.ViewModels.Configuration.Interfaces;

public partial class ObservableEthernetSocketSetup : ViewModelBase
{
    public void UpdateIsSupported()
    {
        // True when at least one of the three values is supported; false only when all three are
        // unsupported.
        IsSupported = IpAdressOfRemoteServer.IsSupported || PortOfRemoteServer.IsSupported || TcpInactivityTimeoutOfRemote.IsSupported;
    }

    internal void Init(EthernetSocketSetup model)
    {
        IpAdressOfRemoteServer.Init(model.IpAdressOfRemoteServer);
        PortOfRemoteServer.Init(model.PortOfRemoteServer);
        TcpInactivityTimeoutOfRemote.Init(model.TcpInactivityTimeoutOfRemote);
        // Recomputed after the three Init calls so the flag matches the new values.
        UpdateIsSupported();
    }

    internal EthernetSocketSetup GetModel()
    {
        return new EthernetSocketSetup
        {
            IpAdressOfRemoteServer = IpAdressOfRemoteServer.GetModel(),
            PortOfRemoteServer = PortOfRemoteServer.GetModel(),
            TcpInactivityTimeoutOfRemote = TcpInactivityTimeoutOfRemote.GetModel()
        };
    }

    /// <summary>
    /// Starts true, before any Init call.
    /// </summary>
    [ObservableProperty] private bool _isSupported = true;

    public ObservableMeterValueString IpAdressOfRemoteServer { get; set; } = new ObservableMeterValueString();
    public ObservableMeterValueUshort PortOfRemoteServer { get; set; } = new ObservableMeterValueUshort();
    public ObservableMeterValueInt TcpInactivityTimeoutOfRemote { get; set; } = new ObservableMeterValueInt();

}
