/*
 * Binds one angle-direction flag to the meter. Read fetches the setting through
 * AngleDirectionService and copies it into IsDefaultAngleDirection. Write builds an AngleDirection
 * model from the flag and sends it back. Both paths need MeterManager.Instance: without it, Read
 * leaves the flag unchanged and Write returns false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.CurrentReadings;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.CurrentReadings;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.CurrentReadings;

public partial class AngleDirectionViewModel : ViewModelBase
{
    readonly AngleDirectionService _service = new();

    /// <summary>
    /// Starts as true, so a Write made before any successful Read sends the default direction.
    /// </summary>
    [ObservableProperty]
    private bool _isDefaultAngleDirection = true;

    public async Task<bool> Write()
    {
        var meterManager = MeterManager.Instance;

        if (meterManager is null)
            return false;

        // The service's success value is passed back to the caller unchanged.
        var res = await _service.Write(meterManager, GetModel());

        return res;
    }

    private AngleDirection GetModel()
    {
        if(IsDefaultAngleDirection)
            return new AngleDirection(true);
        else
            return new AngleDirection(false);
    }

    public async void Read()
    {
        var meterManager = MeterManager.Instance;

        if (meterManager is null)
            return;

        var modelFromDevice = await _service.Read(meterManager);

        // A null result keeps the current flag as it is instead of resetting it.
        if(modelFromDevice == null)
            return;

        Init(modelFromDevice);
    }

    void Init(AngleDirection modelFromDevice)
    {
        IsDefaultAngleDirection = modelFromDevice.IsDefaultAngleDirection;
    }
}
