/*
 * MeterManager wraps the one DlmsManager that InitManager builds and routes the app's meter work
 * through it. Connect, TestConnection, PingConnection and Disconnect report progress through
 * StatusPanelHelper, ReadPassportInformation builds the passport list, and Update, Write and
 * Execute work on single attributes and methods. Client events are turned into messenger messages:
 * notifications, driver loads and connection state. Serial is derived from the last passport list.
 * InitManager has to run before any method that dereferences Manager.
 */
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client;
using Dlms.Client.Common.Enums;
using Dlms.Client.Common.Security;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.LinkInterface;
using Dlms.DriverSystem;
using Dlms.InteractionLevel;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DriverSystem.Services;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Assets;
using PrinoFen.Exceptions;
using PrinoFen.Helpers;
using PrinoFen.Managers.Logger;
using PrinoFen.ViewModels.PassportInformation;
using Microsoft.Extensions.Logging;
using System.Net.NetworkInformation;
using System.Text;

namespace PrinoFen.Managers;

public class MeterManager
{
    /// <summary>
    /// Backing field for LastPassportInformation; assign it through the property so that Serial and
    /// SerialChanged follow.
    /// </summary>
    private List<InformationListItem>? _lastPassportInformation;
    /// <summary>
    /// Client title bytes passed to DlmsCiphering for both ciphered mechanisms in CreateCiphering.
    /// </summary>
    private readonly byte[] _clientTitle = Encoding.ASCII.GetBytes("IPUETOOL");

    public DlmsManager Manager { get; private set; }

    /// <summary>
    /// Update, Write and Execute send their requests through Instance.Manager.
    /// </summary>
    public static MeterManager Instance { get; set; } = new MeterManager();

    public string ConnectionDescription { get; private set; }

    public string Serial { get; private set; } = string.Empty;

    public ILogger Logger { get; private set; } = new PrinoFenLoggerProvider().CreateLogger("DLMS");

    public List<DlmsNotification> Notifications { get; private set; } = new();

    /// <summary>
    /// The first event is compared against this Disconnected state, so an initial Disconnected
    /// event posts no status text.
    /// </summary>
    private ClientConectionEvent _lastState = new()
    {
        State = ClientConectionState.Disconnected,
        IsQueueFree = true
    };

    public MeterManager()
    {
        // ReadPassportInformation also sends this message, so the flag is reset to false at the
        // start of each read and then set from the meter's value.
        StrongReferenceMessenger.Default.Register<Helpers.ApplyTransformationRatiosByMeterChanged>(this, (r, msg) =>
        {
            ApplyTransformationCoefficientsEnabled = msg.ApplyTransformationRatiosByMeter;
        });
    }

    public async Task<bool> Connect()
    {
        StatusPanelHelper.Send(StringResources.ConnectionBegin);

        if (!await Manager.TryToConnect())
        {
            StatusPanelHelper.Send(StringResources.ConnectionError);
            return false;
        }

        StatusPanelHelper.Send(StringResources.ConnectionFinish);
        return true;
    }

    public async Task<bool> TestConnection()
    {
        StatusPanelHelper.Send(StringResources.TestingConnection);

        if (!await Manager.TestConnection())
        {
            StatusPanelHelper.Send(StringResources.TestConnectionFail);
            return false;
        }

        StatusPanelHelper.Send(StringResources.TestConnectionOk);
        return true;
    }

    public async Task<bool> PingConnection()
    {
        StatusPanelHelper.Send(StringResources.PingInProcess);

        // A null status means the ping gave no result. Any other status that is not Success is
        // shown with its title appended to the error text.
        var status = await Manager.PingConnection();

        if (status == null)
        {
            StatusPanelHelper.Send(StringResources.PingError);
            return false;
        }

        if (status == IPStatus.Success)
        {
            StatusPanelHelper.Send(StringResources.PingOK);
            return true;
        }

        StatusPanelHelper.Send(StringResources.PingError + IpStatusHelper.GetTitle((IPStatus)status));
        return false;
    }

    public bool ApplyTransformationCoefficientsEnabled { get; private set; }

    public List<InformationListItem>? LastPassportInformation
    {
        get => _lastPassportInformation;
        private set
        {
            _lastPassportInformation = value;
            UpdateSerial(_lastPassportInformation);
        }
    }

    /// <summary>
    /// Serial comes from the first item whose SpodesObj is MeterSerial. A null list or a list
    /// without that item gives an empty string. SerialChanged is sent on every call, even when the
    /// value is unchanged.
    /// </summary>
    private void UpdateSerial(List<InformationListItem>? data)
    {
        Serial = data?.FirstOrDefault(passportField => passportField.SpodesObj == SpodesObject.MeterSerial)?.Value ?? string.Empty;

        StrongReferenceMessenger.Default.Send(new SerialChanged());
    }

    /// <summary>
    /// Returns the passport rows in the driver's object order, or null after any failure. Both
    /// outcomes are stored in LastPassportInformation.
    /// </summary>
    public async Task<List<InformationListItem>?> ReadPassportInformation()
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        List<InformationListItem> information = new();
        ITransformationCoefficientsService? transformationCoefficientsService
            = Manager?.CurrentDriver?.Services?.TransformationCoefficientsService;

        var objects = Manager?.CurrentDriver?.UIModels?.PassportInformationObjects;
        // A driver without passport objects or without a coefficient service counts as
        // unsupported, and the previous passport data is cleared.
        if (objects == null || transformationCoefficientsService == null)
        {
            StatusPanelHelper.Send(StringResources.UnsupportedError);
            LastPassportInformation = null;
            return null;
        }

        TransformationCoefficients? transformationCoefficients = null;

        // Coefficients are read only on a secured session. Without security every coefficient row
        // becomes "N/A" in the loop below, so no read is needed.
        if (Manager?.Client.Session.SecurityMechanism != SecurityMechanism.None)
        {
            transformationCoefficients = await transformationCoefficientsService.Read(Manager);
            if (transformationCoefficients == null)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                LastPassportInformation = null;
                return null;
            }
        }

        // Reset before reading; only the ApplyTransformationRatiosByMeter row can send true.
        StrongReferenceMessenger.Default.Send(new Helpers.ApplyTransformationRatiosByMeterChanged(false));

        foreach (var obj in objects)
        {
            // Without security, each object except Clock gets "N/A" and the meter is not queried.
            // Clock goes through the branches below and is read like any other object.
            if (Manager?.Client.Session.SecurityMechanism == SecurityMechanism.None && obj != SpodesObject.Clock)
            {
                information.Add(new InformationListItem(
                    obj,
                    obj.GetDescription(),
                    "N/A"));
            }
            else if (obj == SpodesObject.TransformationCoefficentAmperage)
            {
                // Coefficient rows take their values from the earlier service read, not from the
                // object model. A missing coefficient shows "-".
                information.Add(new InformationListItem(
                    obj,
                    obj.GetDescription(),
                    transformationCoefficients?.AmperageTransformationCoefficient?.ToString(2) ?? "-"));
            }
            else if (obj == SpodesObject.TransformationCoefficentVoltage)
            {
                information.Add(new InformationListItem(
                    obj,
                    obj.GetDescription(),
                    transformationCoefficients?.VoltageTransformationCoefficient?.ToString(2) ?? "-"));
            }
            else if (obj == SpodesObject.FirmwareName)
            {
                information.Add(new InformationListItem(
                    obj,
                    obj.GetDescription(),
                    Manager?.CurrentDriver?.UIModels?.FirmwareName ?? "-"));
            }
            else
            {
                // Objects the model lacks, or that are not single-value objects, are shown as
                // "N/A" and do not stop the read.
                ISingleValueObject? val = Manager?.Objects.GetObject(obj) as ISingleValueObject;

                if (val == null)
                {
                    information.Add(new InformationListItem(
                        obj,
                        obj.GetDescription(),
                        "N/A"));

                    continue;
                }

                // One failed read aborts the whole pass: the partly built list is discarded and
                // null is returned.
                if (!await val.UpdateValue(Manager))
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    LastPassportInformation = null;
                    return null;
                }

                // A bool value is shown as Yes or No and broadcast so
                // ApplyTransformationCoefficientsEnabled follows the meter. Any other type is only
                // shown as text and is not broadcast.
                if (obj == SpodesObject.ApplyTransformationRatiosByMeter)
                {
                    if (val is DlmsData<bool> transformationRatios)
                    {
                        information.Add(new InformationListItem(
                            obj,
                            obj.GetDescription(),
                            transformationRatios.Value.Value ? StringResources.Yes : StringResources.No));

                        StrongReferenceMessenger.Default.Send(new Helpers.ApplyTransformationRatiosByMeterChanged(transformationRatios.Value.Value));
                    }
                    else
                    {
                        information.Add(new InformationListItem(
                            obj,
                            obj.GetDescription(),
                            val.GetValueString()));
                    }

                    continue;
                }

                string value = val.GetValueString();

                information.Add(new InformationListItem(
                    obj,
                    obj.GetDescription(),
                    value));
            }
        }

        StatusPanelHelper.Send(StringResources.ReadFinish);
        // Setting the property also updates Serial and sends SerialChanged.
        LastPassportInformation = information;
        return information;
    }

    /// <summary>
    /// An unavailable attribute returns IsSupported false without contacting the meter. Otherwise
    /// the attribute is read by its index, a non-OK response throws ResponseException with its
    /// error, and the model takes the attribute's value after the read.
    /// </summary>
    public async Task<SpodesValueModel<T>> Update<T>(DlmsObject obj, DlmsAttribute<T> attribute)
    {
        if (!attribute.IsAvailable)
        {
            return new SpodesValueModel<T> { IsSupported = false };
        }

        var response = await obj.UpdateValue(Instance.Manager, attribute.Index);

        if (!response.IsOk)
        {
            throw new ResponseException(response.Error);
        }

        return new SpodesValueModel<T>(attribute);
    }

    /// <summary>
    /// Returns false for an unavailable attribute and true once the write is acknowledged. A non-OK
    /// response throws ResponseException instead of returning false.
    /// </summary>
    public async Task<bool> Write<T>(DlmsObject obj, DlmsAttribute<T> attribute)
    {
        if (!attribute.IsAvailable)
        {
            return false;
        }

        var response = await obj.WriteValue(Instance.Manager, attribute.Index);

        if (!response.IsOk)
        {
            throw new ResponseException(response.Error);
        }

        return true;
    }

    /// <summary>
    /// Follows the same pattern as Write: false if the method is unavailable, ResponseException on
    /// a non-OK response, true otherwise.
    /// </summary>
    public async Task<bool> Execute(DlmsObject obj, DlmsMethod method)
    {
        if (!method.IsAvailable)
        {
            return false;
        }

        var response = await obj.Execute(Instance.Manager, method.Index);

        if (!response.IsOk)
        {
            throw new ResponseException(response.Error);
        }

        return true;
    }

    public async Task Disconnect()
    {
        StatusPanelHelper.Send(StringResources.DisconnectionBegin);

        await Manager.Disconnect(false);

        StatusPanelHelper.Send(StringResources.DisconnectionFinish);
    }

    /// <summary>
    /// Replaces Manager each time it is called, with a new client, HDLC protocol, cancellation
    /// source and DriverManager. Mechanisms ordered at or above GOST get a session with ciphering
    /// from CreateCiphering; lower ones get a session with the password only.
    /// </summary>
    public void InitManager(IDlmsLinkInterface dlmsLinkInterface, SecurityMechanism securityMechanism, string password, byte[] authKey, byte[] unicastKey, SecurityType securityType, HdlcAddress sourceAddress, HdlcAddress targetAddress)
    {
        ConnectionDescription = dlmsLinkInterface.LinkDescription;

        Manager = new DlmsManager(
            new DlmsClient(
                Logger,
                dlmsLinkInterface,
                new HdlcDataLinkProtocol(),
                securityMechanism >= SecurityMechanism.GOST ?
                new DlmsSession(securityMechanism, password, CreateCiphering(securityMechanism, authKey, unicastKey, securityType), sourceAddress, targetAddress) :
                new DlmsSession(securityMechanism, password, sourceAddress, targetAddress),
                new CancellationTokenSource()),
            new DriverManager());

        // Handlers are attached to the new Manager so its events reach the messenger.
        Manager.Client.ClientConectionChanged += ClientConectionChanged;
        Manager.MeterDriverLoaded += Manager_MeterDriverLoaded;
        Manager.NotificationRecieved += Manager_NotificationRecieved;
    }

    /// <summary>
    /// GOST uses 1, the RSAAES suite and AesChippering. GOST_STB uses 0, the GK_GMAC suite and
    /// KuznChippering. Both pass the unicast key before the auth key. Any other mechanism yields
    /// null.
    /// </summary>
    private DlmsCiphering? CreateCiphering(SecurityMechanism securityMechanism, byte[] authKey, byte[] unicastKey, SecurityType securityType)
    {
        switch (securityMechanism)
        {
            case SecurityMechanism.GOST:
                return new DlmsCiphering(
                    1,
                    _clientTitle,
                    unicastKey,
                    authKey,
                    securityType,
                    SecuritySuite.RSAAES,
                    new AesChippering());

            case SecurityMechanism.GOST_STB:
                return new DlmsCiphering(
                    0,
                    _clientTitle,
                    unicastKey,
                    authKey,
                    securityType,
                    SecuritySuite.GK_GMAC,
                    new KuznChippering());

            default:
                return null;
        }
    }

    /// <summary>
    /// Sends the new count, which is always 0 here.
    /// </summary>
    public void ClearNotifications()
    {
        Notifications.Clear();
        StrongReferenceMessenger.Default.Send(new MeterNotificationCountChanged(Notifications.Count));
    }

    /// <summary>
    /// Each notification is kept in Notifications, forwarded as itself, then followed by the
    /// updated count.
    /// </summary>
    private void Manager_NotificationRecieved(DlmsNotification notification)
    {
        Notifications.Add(notification);
        StrongReferenceMessenger.Default.Send(notification);
        StrongReferenceMessenger.Default.Send(new MeterNotificationCountChanged(Notifications.Count));
    }

    private void Manager_MeterDriverLoaded()
    {
        StrongReferenceMessenger.Default.Send(new DriverLoaded());
    }

    /// <summary>
    /// Status text is posted only when the state changes. MeterStateChanged is sent on every event,
    /// repeats included.
    /// </summary>
    private void ClientConectionChanged(ClientConectionEvent state)
    {
        if (_lastState.State != state.State)
        {
            if (state.State == ClientConectionState.Disconnected)
            {
                StatusPanelHelper.Send(StringResources.ConnectionLost);
            }
            else if (state.State == ClientConectionState.Reconnection)
            {
                StatusPanelHelper.Send(StringResources.Reconnect);
            }
            else if (state.State == ClientConectionState.Connected)
            {
                StatusPanelHelper.Send(StringResources.ConnectionBegin);
            }
        }

        // For example, Connected with a busy queue gives IsConnected true and
        // IsMeterActionAvailable false.
        StrongReferenceMessenger.Default.Send(new MeterStateChanged()
        {
            IsConnected = state.State == ClientConectionState.Connected,
            IsMeterActionAvailable = state.IsQueueFree && state.State == ClientConectionState.Connected,
        });

        // Stored after the comparison so the next event is checked against this one.
        _lastState = state;
    }
}
