using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Rs;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Interfaces;

namespace PrinoFen.ViewModels.Configuration.Interfaces;

/// <summary>
/// Both RS-485 ports, read and written together.
/// </summary>
public partial class RsSettingsViewModel : BaseWriteGroupOperationSettingsViewModel
{
    private readonly RsService _service = new();

    [ObservableProperty]
    private bool _isControlsVisible = true;

    public RsViewModel FirstRs { get; } = new(StringResources.RsOne);
    public RsViewModel SecondRs { get; } = new(StringResources.RsTwo);

    /// <summary>
    /// Setting the same driver again is ignored; the Driver setter runs only on a change.
    /// </summary>
    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver)
            return;

        Driver = driver;
    }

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
    /// Returns false without calling the service when there is no meter manager.
    /// </summary>
    public async Task<bool> Write() => MeterManager.Instance is { } meterManager && await _service.Write(meterManager, GetModel());

    public void Init(RsModels model)
    {
        FirstRs.Init(model.FirstRS);
        SecondRs.Init(model.SecondRS);
    }

    /// <summary>
    /// Both ports always go out in one write, so changing one port also resends the other's current
    /// values.
    /// </summary>
    public RsModels GetModel() => new()
    {
        FirstRS = FirstRs.GetModel(),
        SecondRS = SecondRs.GetModel()
    };
}
