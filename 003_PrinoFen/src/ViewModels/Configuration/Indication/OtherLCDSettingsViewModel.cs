/*
 * Offers a choice between two LCD modes, constant and on-and-off, and exchanges that choice with
 * the meter. `Write` sends the selected mode through the service as an `OtherLCDSettingsModel`.
 * `Read` fetches the device's settings and passes them to `Init`, which selects the matching
 * option.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Indication;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.Indication;

public partial class OtherLCDSettingsViewModel : BaseWriteGroupOperationSettingsViewModel
{
    [ObservableProperty]
    private AvailableLcdSettingsModeModel _selectedMode;

    [ObservableProperty]
    private bool _isControlsVisible = true;

    [ObservableProperty]
    private List<AvailableLcdSettingsModeModel> _availableModeModels = new();

    private OtherLCDSettingsService _service = new();

    public OtherLCDSettingsViewModel()
    {
        AvailableModeModels = new()
        {
            new(LcdSettings.Constant.GetDescription(), LcdSettings.Constant),
            new(LcdSettings.OnAndOff.GetDescription(), LcdSettings.OnAndOff)
        };
        // The first option, constant, is selected by default, so `GetModel` always has a mode to
        // send.
        SelectedMode = AvailableModeModels.First();
    }

    public async Task<bool> Write()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null) return false;
        var result = await _service.Write(meterManager, GetModel());
        return result;
    }

    public OtherLCDSettingsModel GetModel()
    {
        return new OtherLCDSettingsModel()
        {
            Mode = { Value = SelectedMode.Mode }
        };
    }

    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver) return;
		// Unlike the indication settings, a driver change does not alter the available options,
		// because they are fixed.
		Driver = driver;
    }

    public void Init(OtherLCDSettingsModel modelFromDevice)
    {
        // When the device reports the setting as unsupported, the current selection is kept.
        // Otherwise the matching option is looked up, with constant used for a missing value.
        if (modelFromDevice.Mode.IsSupported)
        {
            var mode = modelFromDevice?.Mode?.Value ?? LcdSettings.Constant;
            SelectedMode = AvailableModeModels.First(x => x.Mode == mode);
        }
    }

    public async void Read()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null) return;
        var result = await _service.Update(meterManager);
        if (result is null) return;
        Init(result);
    }
}
