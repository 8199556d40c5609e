/*
 * Reads the meter's current power-quality indicators through a quality service and turns each one
 * into display text. Read needs the shared meter manager. When the manager is absent or the
 * service returns null, every property keeps its previous text. Otherwise Init overwrites all the
 * properties together, so the page never mixes values from two reads.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Quality;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Quality;

namespace PrinoFen.ViewModels.Quality;

/// <summary>
/// Current power-quality indicators, shown as text with their units.
/// </summary>
public partial class CurrentQualityViewModel : ViewModelBase
{
    /// <summary>
    /// One service instance, reused by every call to Read.
    /// </summary>
    private readonly CurrentQualityService _service = new();

    /// <summary>
    /// Each indicator is bound as text. It stays empty until the first read that returns data, and
    /// after that it shows "-" for any value the meter does not support.
    /// </summary>
    [ObservableProperty] private string _zeroUnsimmetryCoefficient = string.Empty;
    [ObservableProperty] private string _reverseUnsimmetryCoefficient = string.Empty;
    [ObservableProperty] private string _shortFlickerPhaseA = string.Empty;
    [ObservableProperty] private string _shortFlickerPhaseB = string.Empty;
    [ObservableProperty] private string _shortFlickerPhaseC = string.Empty;
    [ObservableProperty] private string _longFlickerPhaseA = string.Empty;
    [ObservableProperty] private string _longFlickerPhaseB = string.Empty;
    [ObservableProperty] private string _longFlickerPhaseC = string.Empty;
    [ObservableProperty] private string _positiveDeviationPhaseA = string.Empty;
    [ObservableProperty] private string _positiveDeviationPhaseB = string.Empty;
    [ObservableProperty] private string _positiveDeviationPhaseC = string.Empty;
    [ObservableProperty] private string _negativeDeviationPhaseA = string.Empty;
    [ObservableProperty] private string _negativeDeviationPhaseB = string.Empty;
    [ObservableProperty] private string _negativeDeviationPhaseC = string.Empty;
    [ObservableProperty] private string _currentReactive = string.Empty;
    [ObservableProperty] private string _currentDuration = string.Empty;
    [ObservableProperty] private string _frequencyDeviation = string.Empty;
    [ObservableProperty] private string _highZoneDuration = string.Empty;
    [ObservableProperty] private string _lowZoneDuration = string.Empty;
    [ObservableProperty] private string _currentDayZone = string.Empty;
    [ObservableProperty] private string _lowZoneMaxValue = string.Empty;
    [ObservableProperty] private string _highZoneMaxValue = string.Empty;

    /// <summary>
    /// Only a non-null meter manager and a non-null model reach Init. Both checks return quietly,
    /// with no error and no change to the shown values.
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
    /// Every value except the day zone goes through Format. The day zone maps its number to a name:
    /// 1 gives the high zone, and any other supported number gives the low zone.
    /// </summary>
    private void Init(CurrentQualityModel model)
    {
        // Format writes the value and then its unit, trimming the trailing space when the unit has
        // no description. For example, a value printed as 230 with unit V gives "230 V", and the
        // same value with an empty unit description gives just "230".
        ZeroUnsimmetryCoefficient = Format(model.ZeroUnsimmetryCoefficient);
        ReverseUnsimmetryCoefficient = Format(model.ReverseUnsimmetryCoefficient);
        ShortFlickerPhaseA = Format(model.ShortFlickerPhaseA);
        ShortFlickerPhaseB = Format(model.ShortFlickerPhaseB);
        ShortFlickerPhaseC = Format(model.ShortFlickerPhaseC);
        LongFlickerPhaseA = Format(model.LongFlickerPhaseA);
        LongFlickerPhaseB = Format(model.LongFlickerPhaseB);
        LongFlickerPhaseC = Format(model.LongFlickerPhaseC);
        PositiveDeviationPhaseA = Format(model.PositiveDeviationPhaseA);
        PositiveDeviationPhaseB = Format(model.PositiveDeviationPhaseB);
        PositiveDeviationPhaseC = Format(model.PositiveDeviationPhaseC);
        NegativeDeviationPhaseA = Format(model.NegativeDeviationPhaseA);
        NegativeDeviationPhaseB = Format(model.NegativeDeviationPhaseB);
        NegativeDeviationPhaseC = Format(model.NegativeDeviationPhaseC);
        CurrentReactive = Format(model.CurrentReactive);
        CurrentDuration = Format(model.CurrentDuration);
        FrequencyDeviation = Format(model.FrequencyDeviation);
        HighZoneDuration = Format(model.HighZoneDuration);
        LowZoneDuration = Format(model.LowZoneDuration);
        LowZoneMaxValue = Format(model.LowZoneMaxValue);
        HighZoneMaxValue = Format(model.HighZoneMaxValue);
        // Zone 1 is the high-load zone, as in the day-zone settings.
        CurrentDayZone = !model.CurrentDayZone.IsSupported
            ? "-"
            : model.CurrentDayZone.Value == 1 ? StringResources.HighDayZone : StringResources.LowDayZone;
    }

    /// <summary>
    /// Value and unit, or "-" for a value the meter does not provide.
    /// </summary>
    private static string Format(MeterValue<ScalableValue> meterValue) =>
        meterValue is { IsSupported: true, Value: { } value }
            ? $"{value} {value.GetUnitDescription()}".TrimEnd()
            : "-";
}
