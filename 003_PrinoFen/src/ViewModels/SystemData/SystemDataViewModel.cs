using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.SystemData;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.SystemData;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.SystemData;

/// <summary>
/// System data page: battery voltage, power source and meter state, read together.
/// </summary>
public partial class SystemDataViewModel : PageModelBase
{
    private readonly SystemDataService _service = new();

    public ObservableMeterValueScalableValue BatteryVoltage { get; } = new();

    [ObservableProperty]
    private string _meterPowerState = string.Empty;

    [ObservableProperty]
    private string _meterState = string.Empty;

    public async Task Read()
    {
        if (MeterManager.Instance is not { } meterManager)
            return;
        // A failed read keeps the values shown before.
        var modelFromDevice = await _service.Update(meterManager);
        if (modelFromDevice is null)
            return;
        Init(modelFromDevice);
    }

    private void Init(SystemDataModel modelFromDevice)
    {
        BatteryVoltage.Init(modelFromDevice.BatteryVoltage);
        // Values the meter does not support are shown as empty text.
        MeterPowerState = modelFromDevice.MeterPowerState.IsSupported
            ? modelFromDevice.MeterPowerState.Value.GetDescription()
            : string.Empty;
        MeterState = modelFromDevice.MeterStatus.IsSupported
            ? modelFromDevice.MeterStatus.Value.ToString()
            : string.Empty;
    }
}
