/*
 * Exposes two reset commands that each pass the current MeterManager to
 * CurrentReadingsResetService. If there is no meter manager, the call returns without doing
 * anything. Neither method tells its caller whether the reset worked.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.CurrentReadings;

namespace PrinoFen.ViewModels.Configuration.CurrentReadings;
public class CurrentReadingsResetViewModel : ViewModelBase
{
    readonly CurrentReadingsResetService _service = new();

    public async void ResetMaxPower()
    {
        var meterManager = MeterManager.Instance;

        if (meterManager is null)
            return;

        await _service.ResetMaxPower(meterManager);
    }

    public async void ResetCurrentReadings()
    {
        var meterManager = MeterManager.Instance;

        if (meterManager is null)
            return;

        await _service.ResetCurrentReadings(meterManager);
    }
}
