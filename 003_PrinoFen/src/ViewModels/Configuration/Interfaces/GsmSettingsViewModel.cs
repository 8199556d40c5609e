/*
 * Holds the GSM modem settings of a meter for the UI, some editable and some read-only, and moves
 * them to and from the device through a GsmService. Read asks the service for a GsmModel through
 * the current MeterManager and hands it to Init, which spreads it over the observable properties.
 * GetModel goes the other way, rebuilding a GsmModel from those properties, and Write sends that
 * model. The APN, second-SIM APN and communication-parameter groups travel as single composite
 * values but are shown as separate fields, so Init splits them and GetModel joins them again. Each
 * device call is skipped when no MeterManager instance exists.
 */
using Dlms.DriverSystem;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Interfaces;
using PrinoFen.ViewModels;
using PrinoFen.ViewModels.Configuration.Interfaces;
using PrinoFen.ViewModels.Shared;
using Dlms.InteractionLevel.DriverSystem.Services.Models.GSM;
using Dlms.InteractionLevel.DlmsObjectModels;
using Avalonia.Media.TextFormatting;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.Configuration.Interfaces;
public partial class GsmSettingsViewModel : BaseWriteGroupOperationSettingsViewModel
{
    /// <summary>
    /// Short-circuits to false without calling the service when there is no MeterManager instance;
    /// otherwise the result is whatever the service's Write returns for the model built by
    /// GetModel.
    /// </summary>
    public async Task<bool> Write() => MeterManager.Instance is { } meterManager && await _service.Write(meterManager, GetModel());

    public override void SetDriver(RenrilioDriver driver)
    {
        // Returns early when the same driver is passed again, so Driver is only assigned on a real
        // change.
        if (driver == _driver)
            return;

        Driver = driver;
    }

    public GsmModel GetModel()
    {
        // Status is not placed in the returned model, although Init fills it. The three composite
        // values below are rebuilt from their separate string or mode fields and wrapped in a new
        // MeterValue, so they take no IsReadOnly or IsSupported flags from those fields, unlike
        // the values passed through GetModel.
        return new GsmModel
        {
            ActiveSim = ActiveSim.GetModel(),
            ClientIP = ClientIP.GetModel(),
            CircuitSwitchStatus = GsmCircuitSwitchStatus.GetModel(),
            CellInfo = GSMCellInfo.GetModel(),
            APN = new MeterValue<ApnModel>(new ApnModel { Apn = APN.Value, ApnLogin = APNLogin.Value, ApnPassword = APNPassword.Value }, false),
            Operator = Operator.GetModel(),
            IMEI = IMEI.GetModel(),
            CommunicationParameters = new MeterValue<CommunicationParametersModel>(new CommunicationParametersModel { Mode = Mode.Value, SmsCenter = SmsCenter.Value }, false),
            ServerIP = ServerIP.GetModel(),
            ServerModeInactivityTimeout = ServerModeInactivityTimeout.GetModel(),
            SecondSimSmsCenter = SecondSimSmsCenter.GetModel(),
            APNSecondSim = new MeterValue<ApnModel>(new ApnModel { Apn = APNSecondSim.Value, ApnLogin = APNSecondSimLogin.Value, ApnPassword = APNSecondSimPassword.Value }, false),
            InterCharachterTimeout = InterCharachterTimeout.GetModel(),
            InterFrameTimeout = InterFrameTimeout.GetModel(),
            ServerModePort = ServerModePort.GetModel()

        };
    }

    /// <summary>
    /// Leaves every field unchanged when no MeterManager instance exists or the service returns
    /// null; only a non-null model reaches Init.
    /// </summary>
    public async void Read()
    {
        if (MeterManager.Instance is not { } meterManager) return;

        var modelFromDevice = await _service.Update(meterManager);
        if (modelFromDevice is null) return;
        Init(modelFromDevice);
    }

    /// <summary>
    /// Only asks the service to reset; the shown fields are not re-read, so they keep their old
    /// values until Read runs again.
    /// </summary>
    public async void Reset()
    {
        if (MeterManager.Instance is not { } meterManager) return;

        await _service.Reset(meterManager);
    }

    public void Init(GsmModel modelFromDevice)
    {
        // Each composite group is split into one field per part, and every part copies the group's
        // IsReadOnly and IsSupported flags, so APN, APNLogin and APNPassword always receive the
        // same flags.
        SmsCenter.Init(new MeterValue<string?>
        {
            IsReadOnly = modelFromDevice.CommunicationParameters.IsReadOnly,
            IsSupported = modelFromDevice.CommunicationParameters.IsSupported,
            Value = modelFromDevice.CommunicationParameters?.Value?.SmsCenter
        });
        // A missing parameters value falls back to default(ModemMode), while the string fields
        // receive null in the same case.
        Mode.Init(new MeterValue<ModemMode>
        {
            IsReadOnly = modelFromDevice.CommunicationParameters.IsReadOnly,
            IsSupported = modelFromDevice.CommunicationParameters.IsSupported,
            Value = modelFromDevice.CommunicationParameters?.Value?.Mode ?? default
        });
        APN.Init(new MeterValue<string?>
        {
            IsReadOnly = modelFromDevice.APN.IsReadOnly,
            IsSupported = modelFromDevice.APN.IsSupported,
            Value = modelFromDevice.APN?.Value?.Apn
        });
        APNLogin.Init(new MeterValue<string?>
        {
            IsReadOnly = modelFromDevice.APN.IsReadOnly,
            IsSupported = modelFromDevice.APN.IsSupported,
            Value = modelFromDevice.APN?.Value?.ApnLogin
        });

        APNPassword.Init(new MeterValue<string?>
        {
            IsReadOnly = modelFromDevice.APN.IsReadOnly,
            IsSupported = modelFromDevice.APN.IsSupported,
            Value = modelFromDevice.APN?.Value?.ApnPassword
        });

        APNSecondSim.Init(new MeterValue<string?>
        {
            IsReadOnly = modelFromDevice.APNSecondSim.IsReadOnly,
            IsSupported = modelFromDevice.APNSecondSim.IsSupported,
            Value = modelFromDevice.APNSecondSim?.Value?.Apn
        });
        APNSecondSimLogin.Init(new MeterValue<string?>
        {
            IsReadOnly = modelFromDevice.APNSecondSim.IsReadOnly,
            IsSupported = modelFromDevice.APNSecondSim.IsSupported,
            Value = modelFromDevice.APNSecondSim?.Value?.ApnLogin
        });

        APNSecondSimPassword.Init(new MeterValue<string?>
        {
            IsReadOnly = modelFromDevice.APNSecondSim.IsReadOnly,
            IsSupported = modelFromDevice.APNSecondSim.IsSupported,
            Value = modelFromDevice.APNSecondSim?.Value?.ApnPassword
        });

        // The remaining values already have the shape each field expects, so they are passed
        // straight through.
        ClientIP.Init(modelFromDevice.ClientIP);
        ServerModePort.Init(modelFromDevice.ServerModePort);
        InterFrameTimeout.Init(modelFromDevice.InterFrameTimeout);
        InterCharachterTimeout.Init(modelFromDevice.InterCharachterTimeout);
        Operator.Init(modelFromDevice.Operator);
        Status.Init(modelFromDevice.Status);
        IMEI.Init(modelFromDevice.IMEI);
        ServerIP.Init(modelFromDevice.ServerIP);
        ServerModeInactivityTimeout.Init(modelFromDevice.ServerModeInactivityTimeout);
        ActiveSim.Init(modelFromDevice.ActiveSim);
        SecondSimSmsCenter.Init(modelFromDevice.SecondSimSmsCenter);
        GSMCellInfo.Init(modelFromDevice.CellInfo);
        GsmCircuitSwitchStatus.Init(modelFromDevice.CircuitSwitchStatus);
    }

    [ObservableProperty] private bool _isControlsVisible = true;
    public ObservableMeterValueString APN { get; set; } = new();
    public ObservableMeterValueString APNLogin { get; set; } = new();
    public ObservableMeterValueString APNPassword { get; set; } = new();
    public ObservableMeterValueString APNSecondSim { get; set; } = new();
    public ObservableMeterValueString APNSecondSimLogin { get; set; } = new();
    public ObservableMeterValueString APNSecondSimPassword { get; set; } = new();
    public ObservableMeterValueString SmsCenter { get; set; } = new();
    public ObservableMeterValueString SecondSimSmsCenter { get; set; } = new();
    public ObservableMeterValueModemMode Mode { get; set; } = new();
    public ObservableMeterValueString ClientIP { get; set; } = new();
    public ObservableMeterValueUshort ServerModePort { get; set; } = new();
    public ObservableMeterValueUshort InterFrameTimeout { get; set; } = new();
    public ObservableMeterValueUshort InterCharachterTimeout { get; set; } = new() ;
    /// <summary>
    /// This field and the ones below start read-only, before any Init call.
    /// </summary>
    public ObservableMeterValueString Operator { get; set; } = new() { IsReadOnly = true };
    public ObservableMeterValueGSMCellInfo GSMCellInfo { get; set; } = new() { IsReadOnly = true };
    public ObservableMeterValueGSMStatus Status { get; set; } = new() { IsReadOnly = true };
    public ObservableMeterValueGsmCircuitSwitchStatus GsmCircuitSwitchStatus { get; set; } = new() { IsReadOnly = true };
    public ObservableMeterValueString ServerIP { get; set; } = new() { IsReadOnly = true };
    public ObservableMeterValueString IMEI { get; set; } = new() { IsReadOnly = true };
    public ObservableMeterValueByte ActiveSim { get; set; } = new() { IsReadOnly = true };
    public ObservableMeterValueInt ServerModeInactivityTimeout { get; set; } = new() { IsReadOnly = true };

    /// <summary>
    /// One service instance is used by Write, Read and Reset.
    /// </summary>
    private GsmService _service = new();
}
