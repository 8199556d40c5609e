/*
 * Connects the app to a meter from the connection settings page and from messenger commands. The
 * connect, test and ping paths first call CreateClient. It pulls the selected link interface,
 * security options, response timeout and server address from four settings models and hands them
 * to the MeterManager singleton. Interfaces that wait for an incoming client take a detour: the
 * wait starts in the background behind an overlay, and Connect runs only once the interface
 * reports a client. Connect, TestConnection and PingConnection raise IsConnectionButtonBusy around
 * their meter call and mirror it to other views through ConnectionButtonStatus messages.
 */
using System;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Settings.ConnectionSettings;
using PrinoFen.ViewModels.MainView;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Settings.ConnectionSettings.OtherSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.InterfaceSettings;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.LinkInterface;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings;

public class ConnectionSettingsViewModel : PageModelBase
{
    private bool _isConnectionButtonBusy;

    /// <summary>
    /// Interface whose incoming-client wait was started most recently. The connected handler
    /// connects through it and StopWaitConnections cancels it. It is null when the current
    /// selection does not wait.
    /// </summary>
    private IDlmsInterfaceConnectionWait _lastDlmsWaitableInterface;

    public InterfaceSettingsModel InterfaceSettings { get; } = new();

    public PasswordSettingsModel PasswordSettings { get; }
        = new(new DefaultConnectionSettingsManager<PasswordSettingsDto>("PasswordSettings"));


    public ServerAddressSettingsModel ServerAddressSettings { get; } = new();

    public OtherSettingsModel OtherSettings { get; }
        = new(new DefaultConnectionSettingsManager<OtherSettingsDto>("OtherSettings"));



    /// <summary>
    /// True while Connect, TestConnection or PingConnection runs. Those methods also broadcast each
    /// change.
    /// </summary>
    public bool IsConnectionButtonBusy
    {
        get => _isConnectionButtonBusy;
        set => SetProperty(ref _isConnectionButtonBusy, value);
    }
        

    /// <summary>
    /// Maps messenger commands onto the methods below, so other views can connect, disconnect or
    /// cancel a wait without holding this instance. The async lambdas are async void, so Send
    /// returns before a connect or disconnect finishes.
    /// </summary>
    public ConnectionSettingsViewModel()
    {
        StrongReferenceMessenger.Default.Register<ConnectCommand>(this, async (r, msg) =>
        {
            await ConnectWithInterfaceWait();
        });
        StrongReferenceMessenger.Default.Register<DisconnectCommand>(this, async (r, msg) =>
        {
            await Disconnect();
        });
        StrongReferenceMessenger.Default.Register<StopInterfaceWait>(this, (r, msg) =>
        {
            StopWaitConnections();
        });
    }

    /// <summary>
    /// A passed interface overrides the settings selection, which lets a waiting interface that
    /// already has a client be reused. Returns false without touching MeterManager when the
    /// interface, the security options or the server address is null.
    /// </summary>
    private bool CreateClient(IDlmsLinkInterface dlmsinterface = null)
    {
        var selectedInterface = dlmsinterface ?? InterfaceSettings.GetSelectedInterface();
        var securityOptions = PasswordSettings.GetSecurityOptions();
        var responseTimeout = OtherSettings.ResponseTimeout;
        
        var serverAddress = ServerAddressSettings.GetServerAddress();

        if (selectedInterface != null && securityOptions != null && serverAddress != null)
        {
            // The response timeout from OtherSettings is written onto the interface object itself
            // before MeterManager receives it.
            selectedInterface.Timeout = responseTimeout;
            
            MeterManager.Instance.InitManager(selectedInterface, securityOptions.SecurityMechanism, 
                securityOptions.Password, securityOptions.AuthKey, securityOptions.GlobalKey, securityOptions.SecurityType, securityOptions.SourceAddress,  serverAddress);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns silently when the selected sub-model cannot build an interface, for example a serial
    /// port with no speed chosen.
    /// </summary>
    public async Task ConnectWithInterfaceWait()
    {
        // Cleared first, so StopWaitConnections and the connected handler act only on a wait
        // started by this call.
        _lastDlmsWaitableInterface = null;

        var selectedInterface = InterfaceSettings.GetSelectedInterface();
        if (selectedInterface == null) return;
        
        if (selectedInterface is IDlmsInterfaceConnectionWait dlmsWaitableInterface)
        {
            dlmsWaitableInterface.OnClientConnected += DlmsWaitableInterface_OnClientConnected;
                
            _lastDlmsWaitableInterface = dlmsWaitableInterface;
                
            // The wait runs on its own task and is not awaited, so this method returns right after
            // requesting the overlay.
            new Task(async () => 
                    await dlmsWaitableInterface.StartWaitConnection())
                .Start();
                
            StrongReferenceMessenger.Default.Send(new ShowInterfaceWaitOverlay());
        }
        else
        {
            // Passing null makes CreateClient ask the settings for the selected interface again.
            await Connect(null);
        }
    }

    /// <summary>
    /// Raised by the waiting interface when a client arrives. It hides the overlay and connects
    /// through that same interface object.
    /// </summary>
    private void DlmsWaitableInterface_OnClientConnected()
    {
        StrongReferenceMessenger.Default.Send(new HideInterfaceWaitOverlay());
            
        // The cast holds because the stored object came from GetSelectedInterface, which returns
        // IDlmsLinkInterface.
        new Task(async () => 
            { await Connect((IDlmsLinkInterface)_lastDlmsWaitableInterface); })
            .Start();
    }

    private void StopWaitConnections()
    {
        _lastDlmsWaitableInterface?.StopWaitConnection();
    }
        
    /// <summary>
    /// Busy is set and broadcast first. The finally block clears and broadcasts it again, even when
    /// CreateClient fails or the connect throws. On success the app routes to the passport page and
    /// then asks it to refresh.
    /// </summary>
    public async Task Connect(IDlmsLinkInterface dlmsLinkInterface = null)
    {
        IsConnectionButtonBusy = true;
        StrongReferenceMessenger.Default.Send(new ConnectionButtonStatus
        {
            IsConnectionButtonBusy = IsConnectionButtonBusy
        });
        try
        {
            if (!CreateClient(dlmsLinkInterface))
                return;
            if (await MeterManager.Instance.Connect())
            {
                StrongReferenceMessenger.Default.Send(new RouteMessage(typeof(PassportInformationViewModel)));
                    
                // The update request follows the route message after a 500 ms pause instead of
                // being sent with it.
                await Task.Delay(500);

                StrongReferenceMessenger.Default.Send(new UpdatePassportInformationMessage());
            }
        }
        finally
        {
            IsConnectionButtonBusy = false;
            StrongReferenceMessenger.Default.Send(new ConnectionButtonStatus
            {
                IsConnectionButtonBusy = IsConnectionButtonBusy
            });
        }
    }

    public async Task Disconnect()
    {
        await MeterManager.Instance.Disconnect();
        IsConnectionButtonBusy = false;
    }

    /// <summary>
    /// Resets the stored values in Assets.ConnectionSettings, then reloads all four settings
    /// models.
    /// </summary>
    public void ResetSettings()
    {
        PrinoFen.Assets.ConnectionSettings.Default.Reset();
        LoadDefaults();
    }

    /// <summary>
    /// Uses the same busy bracket as Connect, but always takes the currently selected interface and
    /// runs the meter test; nothing is routed afterwards.
    /// </summary>
    public async Task TestConnection()
    {
        
        IsConnectionButtonBusy = true;
        StrongReferenceMessenger.Default.Send(new ConnectionButtonStatus
        {
            IsConnectionButtonBusy = IsConnectionButtonBusy
        });
        try
        {
            if (!CreateClient())
                return;
            await MeterManager.Instance.TestConnection();
        }
        finally
        {
            IsConnectionButtonBusy = false;
            StrongReferenceMessenger.Default.Send(new ConnectionButtonStatus
            {
                IsConnectionButtonBusy = IsConnectionButtonBusy
            });
        }
    }
    
    public async Task PingConnection()
    {
        
        IsConnectionButtonBusy = true;
        StrongReferenceMessenger.Default.Send(new ConnectionButtonStatus
        {
            IsConnectionButtonBusy = IsConnectionButtonBusy
        });
        try
        {
            if (!CreateClient())
                return;
            await MeterManager.Instance.PingConnection();
        }
        finally
        {
            IsConnectionButtonBusy = false;
            StrongReferenceMessenger.Default.Send(new ConnectionButtonStatus
            {
                IsConnectionButtonBusy = IsConnectionButtonBusy
            });
        }
    }

    /// <summary>
    /// InterfaceSettings.Init also reloads its serial, optical, TCP, TCP server and CSD sub-models.
    /// </summary>
    private void LoadDefaults()
    {
        InterfaceSettings.Init();
        PasswordSettings.Init();
        ServerAddressSettings.Init();
        OtherSettings.Init();
    }
    
}
