using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Push;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.PushSetup;
using PrinoFen.ViewModels.Shared;
using PushStateEnum = Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup.PushState;

namespace PrinoFen.ViewModels.Configuration.PushSetup;

/// <summary>
/// Push setup page: retries, repetition delay and the destination (transport, address, format).
/// The push state is read only.
/// </summary>
public partial class PushSetupViewModel : PageModelBase
{
    private readonly PushSetupService _service = new();

    public ObservableMeterValueByte NumberOfRetries { get; } = new();
    public ObservableMeterValueUshort RepetitionDelay { get; } = new();

    /// <summary>
    /// Offered transports. The constructor preselects the first one, Tcp.
    /// </summary>
    public List<ServiceTypeItem> ServiceTypes { get; } =
    [
        new(ServiceType.Tcp),
        new(ServiceType.Hdlc),
        new(ServiceType.Disabled)
    ];

    public List<MessageTypeItem> MessageTypes { get; } =
    [
        new(MessageType.CosemApdu),
        new(MessageType.CosemApduXml)
    ];

    [ObservableProperty]
    private ServiceTypeItem _selectedServiceType;

    [ObservableProperty]
    private MessageTypeItem _selectedMessageType;

    [ObservableProperty]
    private string _destination = string.Empty;

    [ObservableProperty]
    private string _pushState = string.Empty;

    public PushSetupViewModel()
    {
        // These defaults hold until a read returns a destination. Both lists are non-empty, so
        // First() has an item to return.
        _selectedServiceType = ServiceTypes.First();
        _selectedMessageType = MessageTypes.First();
    }

    /// <summary>
    /// Leaves every field as it is when no meter is connected or the read returns nothing.
    /// </summary>
    public async Task Read()
    {
        if (MeterManager.Instance is not { } meterManager)
            return;
        var modelFromDevice = await _service.Read(meterManager);
        if (modelFromDevice is null)
            return;
        Init(modelFromDevice);
    }

    public async Task<bool> Write()
    {
        if (MeterManager.Instance is not { } meterManager)
            return false;
        // Returns false without a meter. Otherwise it sends the current values, including the
        // unpadded destination.
        return await _service.Write(meterManager, GetModel());
    }

    private void Init(PushSetupModelWithState modelFromDevice)
    {
        NumberOfRetries.Init(modelFromDevice.NumberOfRetries);
        RepetitionDelay.Init(modelFromDevice.RepetitionDelay);
        // An unsupported state shows as empty text rather than as any state title.
        PushState = modelFromDevice.State.IsSupported ? GetTitle(modelFromDevice.State.Value) : string.Empty;

        // Without a destination, the selections and the address keep what they had.
        if (modelFromDevice.SendDestinationAndMethod.Value is { } destination)
        {
            // A transport or format that is not offered keeps the current selection.
            SelectedServiceType = ServiceTypes.FirstOrDefault(x => x.Type == destination.Service) ?? SelectedServiceType;
            SelectedMessageType = MessageTypes.FirstOrDefault(x => x.Type == destination.Message) ?? SelectedMessageType;
            Destination = ToMask(destination.Destination ?? string.Empty);
        }
    }

    private PushSetupModel GetModel() => new()
    {
        NumberOfRetries = NumberOfRetries.GetModel(),
        RepetitionDelay = RepetitionDelay.GetModel(),
        SendDestinationAndMethod = new MeterValue<PushSendDestinationAndMethod>(new PushSendDestinationAndMethod
        {
            Service = SelectedServiceType.Type,
            // The masked box fills unused positions with prompt characters and spaces.
            Destination = Destination.Replace("_", string.Empty).Replace(" ", string.Empty),
            Message = SelectedMessageType.Type
        })
    };

    /// <summary>
    /// Pads an "address:port" destination to the fixed widths of the view's mask
    /// ("999.999.999.999:999999"), which takes it only that way; any other text is kept as it is.
    /// </summary>
    private static string ToMask(string destination)
    {
        var parts = destination.Split(':');
        var octets = parts[0].Split('.');
        if (parts.Length != 2 || octets.Length != 4)
            return destination;
        return string.Join(".", octets.Select(octet => octet.PadLeft(3))) + ":" + parts[1].PadLeft(6);
    }

    /// <summary>
    /// Unknown states show their enum name.
    /// </summary>
    private static string GetTitle(PushStateEnum state) => state switch
    {
        PushStateEnum.Disable => StringResources.PushStateDisable,
        PushStateEnum.Idle => StringResources.PushStateIdle,
        PushStateEnum.PreparationOfMessages => StringResources.PushStatePreparationOfMessages,
        PushStateEnum.ReadyForShipment => StringResources.PushStateReadyForShipment,
        PushStateEnum.ReadyForResending => StringResources.PushStateReadyForResending,
        PushStateEnum.Send => StringResources.PushStateSend,
        PushStateEnum.WaitingExpirationOfTimeout => StringResources.PushStateWaitingExpirationOfTimeout,
        PushStateEnum.SendOk => StringResources.PushStateSendOk,
        PushStateEnum.SendError => StringResources.PushStateSendError,
        _ => state.ToString()
    };
}
