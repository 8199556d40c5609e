/*
 * Holds the Optoport timeout settings of a meter for the UI and moves them to and from the device
 * through an OptoportService. Read gets an OptoportModel through the current MeterManager and
 * passes it to Init. Write sends the model that GetModel builds from the two fields. Both do
 * nothing with the device when no MeterManager instance exists.
 */
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Optoport;
using PrinoFen.ViewModels.Shared;
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Managers.Services.Configuration.Interfaces;
using PrinoFen.Managers;

namespace PrinoFen.ViewModels.Configuration.Interfaces;

public partial class OptoportSettingsViewModel : BaseWriteGroupOperationSettingsViewModel
{
    /// <summary>
    /// Returns false without calling the service when no MeterManager instance exists.
    /// </summary>
    public async Task<bool> Write() => MeterManager.Instance is { } meterManager && await _service.Write(meterManager, GetModel());

    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver)
            return;

        Driver = driver;
    }

    public OptoportModel GetModel()
    {
        return new OptoportModel
        {
            InterCharachterTimeout = InterCharachterTimeout.GetModel(),
            InactivityTimeout = InactivityTimeout.GetModel()
        };
    }

    public async void Read()
    {
        if (MeterManager.Instance is not { } meterManager) return;
        var modelFromDevice = await _service.Update(meterManager);
        // A null model from the service leaves both fields unchanged.
        if (modelFromDevice is null) return;

        Init(modelFromDevice);
    }

    public void Init(OptoportModel modelFromDevice)
    {
        InactivityTimeout.Init(modelFromDevice.InactivityTimeout);
        InterCharachterTimeout.Init(modelFromDevice.InterCharachterTimeout);
    }

    [ObservableProperty] private bool _isControlsVisible = true;
    public ObservableMeterValueUshort InactivityTimeout { get; set; } = new ObservableMeterValueUshort();
    public ObservableMeterValueUshort InterCharachterTimeout { get; set; } = new ObservableMeterValueUshort();

    private readonly OptoportService _service = new();
}
