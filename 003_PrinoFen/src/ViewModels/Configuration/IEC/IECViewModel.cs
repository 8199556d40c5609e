/*
 * Holds a meter's editable IEC settings: twelve absolute and relative thresholds, a
 * transformation-coefficient flag, and timezone settings. Read fetches a model through the
 * service, and Init copies each value into its observable wrapper. Write builds a fresh model with
 * GetModel and sends it to the device. Both Read and Write stop early when MeterManager.Instance
 * is null. The timezone offset is kept as an int of minutes, and every change to it refreshes a
 * description listing the system time zones with that base offset.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models.IEC;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.IEC;
using System.Linq;
using System.Threading.Tasks;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Configuration.IEC;

public partial class IECViewModel : PageModelBase
{
    /// <summary>
    /// Each view model instance gets its own service, which performs the reads and writes.
    /// </summary>
    private readonly IECService _service = new();

    public ObservableMeterValueScalableValue AbsoluteVoltageThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue AbsoluteAmperageThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue AbsoluteFrequencyThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue AbsoluteActivePowerThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue AbsoluteReactivePowerThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue AbsoluteFullPowerThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue RelativeVoltageThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue RelativeAmperageThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue RelativeFrequencyThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue RelativeActivePowerThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue RelativeReactivePowerThreshold { get; set; } = new ();
    public ObservableMeterValueScalableValue RelativeFullPowerThreshold { get; set; } = new ();
    public ObservableMeterValueBool IsTransformationCoefficientApplied { get; set; } = new ();
    [ObservableProperty]
    private bool _timezoneIsCorrectionEnabled;
    /// <summary>
    /// Backing field for TimeZoneIntValue. That property has a hand-written setter so that every
    /// assignment also refreshes TimezoneDescription.
    /// </summary>
    private int _timeZoneIntValue;

    public int TimeZoneIntValue
    {
        get => _timeZoneIntValue;
        set
        {
            // SetProperty raises a change notification only when the value differs, but the
            // description below is recomputed on every assignment.
            SetProperty(ref _timeZoneIntValue, value);
            UpdateTimeZoneDescription();
        }
    }

    [ObservableProperty]
    private string _timezoneDescription = string.Empty;

    private void UpdateTimeZoneDescription()
    {
        // Zones are matched on BaseUtcOffset truncated to whole minutes, so daylight saving is
        // ignored. For example, 180 matches every zone whose standard offset is +03:00, and -330
        // matches none.
        var sevenO = System.TimeZoneInfo.GetSystemTimeZones().Where((d) => ((int)d.BaseUtcOffset.TotalMinutes) == TimeZoneIntValue).ToList();
        if (sevenO.Count == 0)
        {
            TimezoneDescription = StringResources.TimeZoneNotFound;
        }
        else
        {
            // Several zones can share one offset, so their display names are joined one per line,
            // separated by a comma.
            TimezoneDescription = string.Join(",\n", sevenO.Select((d) => d.DisplayName).ToArray());
        }
    }

    /// <summary>
    /// Returns false without contacting the device when no meter manager exists; otherwise it
    /// returns the service's result.
    /// </summary>
    public async Task<bool> Write()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null)
        {
            return false;
        }

        return await _service.Write(meterManager, GetModel());
    }

    /// <summary>
    /// Every threshold and the flag come from their wrappers. The timezone pair is rebuilt from the
    /// plain properties, with the minute offset narrowed to short.
    /// </summary>
    private IECModel GetModel() => new()
    {
        AbsoluteVoltageThreshold = AbsoluteVoltageThreshold.GetModel(),
        AbsoluteAmperageThreshold = AbsoluteAmperageThreshold.GetModel(),
        AbsoluteFrequencyThreshold = AbsoluteFrequencyThreshold.GetModel(),
        AbsoluteActivePowerThreshold = AbsoluteActivePowerThreshold.GetModel(),
        AbsoluteReactivePowerThreshold = AbsoluteReactivePowerThreshold.GetModel(),
        AbsoluteFullPowerThreshold = AbsoluteFullPowerThreshold.GetModel(),
        RelativeVoltageThreshold = RelativeVoltageThreshold.GetModel(),
        RelativeAmperageThreshold = RelativeAmperageThreshold.GetModel(),
        RelativeFrequencyThreshold = RelativeFrequencyThreshold.GetModel(),
        RelativeActivePowerThreshold = RelativeActivePowerThreshold.GetModel(),
        RelativeReactivePowerThreshold = RelativeReactivePowerThreshold.GetModel(),
        RelativeFullPowerThreshold = RelativeFullPowerThreshold.GetModel(),
        IsTransformationCoefficientApplied = IsTransformationCoefficientApplied.GetModel(),
        TimezoneSettings = new MeterValue<IecTimezoneSettings>(new IecTimezoneSettings
        {
            IsCorrectionEnabled = TimezoneIsCorrectionEnabled,
            LocalTimeZone = (short)TimeZoneIntValue,
        }, false)
    };

    /// <summary>
    /// Being async void, this cannot be awaited. The bound properties change only after the device
    /// read completes, and they stay untouched when there is no manager or the read returns null.
    /// </summary>
    public async void Read()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null)
        {
            return;
        }

        var modelFromDevice = await _service.Read(meterManager);
        if (modelFromDevice is null)
        {
            return;
        }

        Init(modelFromDevice);
    }

    private void Init(IECModel modelFromDevice)
    {
        AbsoluteVoltageThreshold.Init(modelFromDevice.AbsoluteVoltageThreshold);
        AbsoluteAmperageThreshold.Init(modelFromDevice.AbsoluteAmperageThreshold);
        AbsoluteFrequencyThreshold.Init(modelFromDevice.AbsoluteFrequencyThreshold);
        AbsoluteActivePowerThreshold.Init(modelFromDevice.AbsoluteActivePowerThreshold);
        AbsoluteReactivePowerThreshold.Init(modelFromDevice.AbsoluteReactivePowerThreshold);
        AbsoluteFullPowerThreshold.Init(modelFromDevice.AbsoluteFullPowerThreshold);
        RelativeVoltageThreshold.Init(modelFromDevice.RelativeVoltageThreshold);
        RelativeAmperageThreshold.Init(modelFromDevice.RelativeAmperageThreshold);
        RelativeFrequencyThreshold.Init(modelFromDevice.RelativeFrequencyThreshold);
        RelativeActivePowerThreshold.Init(modelFromDevice.RelativeActivePowerThreshold);
        RelativeReactivePowerThreshold.Init(modelFromDevice.RelativeReactivePowerThreshold);
        RelativeFullPowerThreshold.Init(modelFromDevice.RelativeFullPowerThreshold);
        IsTransformationCoefficientApplied.Init(modelFromDevice.IsTransformationCoefficientApplied);
        // A missing timezone value falls back to correction disabled and offset 0.
        TimezoneIsCorrectionEnabled = modelFromDevice.TimezoneSettings.Value?.IsCorrectionEnabled ?? false;
        // Assigning through the property, not the field, also refreshes TimezoneDescription.
        TimeZoneIntValue = modelFromDevice.TimezoneSettings.Value?.LocalTimeZone ?? 0;
    }
}
