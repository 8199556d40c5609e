/*
 * Lets the user pick any combination of tamper modes, with one TamperModeModel for each TamperMode
 * enum value. GetModel ORs the selected modes into one flags value, and Init marks each mode by
 * whether the device value contains its flag. Read and Write go through the service and stop when
 * no meter manager exists.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Indication;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dlms.DriverSystem;

namespace PrinoFen.ViewModels.Configuration.Indication;

public partial class TamperSettingsViewModel : BaseWriteGroupOperationSettingsViewModel
{
    public List<TamperModeModel> Models { get; } = new ();

    private readonly TamperSettingsService _service = new ();
    
    [ObservableProperty]
    private bool _isControlsVisible = true;

    public TamperSettingsViewModel()
    {
        foreach (TamperMode mode in Enum.GetValues(typeof(TamperMode)))
        {
            Models.Add(new TamperModeModel(mode));
        }
    }

    public async Task<bool> Write()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null)
        {
            return false;
        }

        return await _service.Write(meterManager, GetModel());
    }

    public TamperSettingsModel GetModel()
    {
        TamperSettingsModel model = new();

        // The value starts at zero, so selecting nothing writes 0. Selecting two modes whose
        // values are 1 and 4 writes 5.
        TamperMode selectedMode = 0;
        foreach (TamperModeModel mode in Models)
        {
            if (mode.IsSelected)
            {
                selectedMode |= mode.Mode;
            }
        }

        model.Mode.Value = selectedMode;

        return model;
    }

    public void Init(TamperSettingsModel modelFromDevice)
    {
        // When the device reports the setting as unsupported, the current selections are left as
        // they are.
        if (modelFromDevice.Mode.IsSupported)
        {
            TamperMode selectedMode = modelFromDevice?.Mode?.Value ?? default;
            foreach (TamperModeModel mode in Models)
            {
                // HasFlag on a zero-valued mode always returns true, so such a mode is always
                // marked selected.
                mode.IsSelected = selectedMode.HasFlag(mode.Mode);
            }
        }
    }

    public async void Read()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null)
        {
            return;
        }

        TamperSettingsModel modelFromDevice = await _service.Update(meterManager);
        if (modelFromDevice is null)
        {
            return;
        }

        Init(modelFromDevice);
    }

    /// <summary>
    /// The mode list comes from the enum rather than from the driver, so switching drivers only
    /// stores the new one.
    /// </summary>
    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver)
        {
            return;
        }

        Driver = driver;
    }
}
