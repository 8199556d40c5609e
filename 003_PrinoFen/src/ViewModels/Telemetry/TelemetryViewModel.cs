using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Telemetry;

namespace PrinoFen.ViewModels.Telemetry;

/// <summary>
/// Telemetry page: polls the meter's telemetry while started and shows the readings in charts and
/// a table. Polling stops on a failed read and on disconnect.
/// </summary>
public partial class TelemetryViewModel : PageModelBase
{
    /// <summary>
    /// Pause between two reads.
    /// </summary>
    private const int UpdatePeriodMs = 1000;

    private readonly TelemetryService _service = new();

    /// <summary>
    /// Number of the current polling run, so a run stopped during its pause does not resume when
    /// a new one starts.
    /// </summary>
    private int _run;

    public TelemetryTableViewModel Table { get; } = new();

    public TelemetryViewCharts Charts { get; } = new();

    [ObservableProperty]
    private bool _isUpdating;

    [ObservableProperty]
    private bool _applyCoefficients;

    /// <summary>
    /// Off while the meter applies the ratios itself, so they cannot be applied twice.
    /// </summary>
    [ObservableProperty]
    private bool _applyCoefficientsEnabled = true;

    public TelemetryViewModel()
    {
        ApplyCoefficientsEnabled = !(MeterManager.Instance?.ApplyTransformationCoefficientsEnabled ?? false);
        StrongReferenceMessenger.Default.Register<ApplyTransformationRatiosByMeterChanged>(this,
            (_, msg) => ApplyCoefficientsEnabled = !msg.ApplyTransformationRatiosByMeter);
    }

    public async Task StartUpdate()
    {
        if (IsUpdating || MeterManager.Instance is not { } meterManager)
            return;

        IsUpdating = true;
        var run = ++_run;
        Charts.ClearChart();
        while (IsUpdating && run == _run)
        {
            var data = await _service.Update(meterManager, ApplyCoefficientsEnabled && ApplyCoefficients);
            if (data is null)
            {
                IsUpdating = false;
                break;
            }

            Table.Update(data);
            await Charts.Update(data);
            await Task.Delay(UpdatePeriodMs);
        }
    }

    public void StopUpdate() => IsUpdating = false;

    public void ResetZoom() => Charts.ResetZoom();

    public override void ConnectionStateChanged()
    {
        if (!IsConnected)
            IsUpdating = false;
    }
}
