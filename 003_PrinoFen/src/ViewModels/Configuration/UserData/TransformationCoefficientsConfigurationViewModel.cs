/*
 * Edits the meter's transformation coefficients: a flag that says whether the meter applies
 * transformation ratios itself, plus current and voltage coefficients held as plain doubles. Read
 * pulls a TransformationCoefficients model through the service and spreads it over the properties
 * through Init. Write packs the properties back with GetModel and sends them. Both use the shared
 * meter manager instance and give up, or return false, when it is absent.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.UserData;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Configuration.UserData;

public partial class TransformationCoefficientsConfigurationViewModel : BaseWriteGroupOperationSettingsViewModel
{
    private readonly TransformationCoefficientsConfigurationService _service = new();

    public ObservableMeterValueBool ApplyTransformationRatios { get; set; } = new();
    
    [ObservableProperty]
    private double _amperageTransformationCoefficient;

    [ObservableProperty]
    private double _voltageTransformationCoefficient;

    [ObservableProperty]
    private bool _isControlsVisible = true;
    
    public async Task<bool> Write()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return false;
        var result = await _service.WriteTransformationCoefficientsValue(manager, GetModel());
        // After a successful write the connection is closed only while the controls are visible. A
        // failed write, or hidden controls, leaves the connection open and just passes the result
        // on.
        if (result && IsControlsVisible)
        {
            await manager.Disconnect();
            return true;
        }
        return result;
    }

    public override void SetDriver(Dlms.DriverSystem.RenrilioDriver driver)
    {
        if(driver == _driver)
            return;
        Driver = driver;
    }

    public async void Read()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return;
        var result = await _service.UpdateTransformationCoefficientsValue(manager);
        if (result is null)
            return;
        Init(result);
    }

    /// <summary>
    /// Both coefficients are wrapped as ScalableValue with the same fixed arguments, no unit and no
    /// additional scaler, so only the entered double differs between them.
    /// </summary>
    public TransformationCoefficients GetModel()
    {
        return new TransformationCoefficients()
        {
            ApplyTransformationRatiosByMeter = ApplyTransformationRatios.GetModel(),
            AmperageTransformationCoefficient = new ScalableValue(AmperageTransformationCoefficient, 2, DlmsUnit.Absent, AdditionalScaler.None),
            VoltageTransformationCoefficient = new ScalableValue(VoltageTransformationCoefficient, 2, DlmsUnit.Absent, AdditionalScaler.None)
        };
    }

    public void Init(TransformationCoefficients model)
    {
        ApplyTransformationRatios.Init(model.ApplyTransformationRatiosByMeter);
        // A missing coefficient falls back to 1. For example, a model whose voltage value is null
        // shows 1 for voltage in the view.
        AmperageTransformationCoefficient = model.AmperageTransformationCoefficient?.DoubleValue ?? 1;
        VoltageTransformationCoefficient = model.VoltageTransformationCoefficient?.DoubleValue ?? 1;
    }
}
