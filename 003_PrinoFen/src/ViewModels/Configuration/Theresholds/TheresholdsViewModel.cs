using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Theresholds;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Theresholds;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Configuration.Theresholds;

/// <summary>
/// Threshold editor, shown on its own page and as a group-write editor.
/// </summary>
public partial class TheresholdsViewModel : BaseWriteGroupOperationSettingsViewModel
{
    private readonly TheresholdsService _service = new();

    [ObservableProperty]
    private bool _isControlsVisible = true;

    public ObservableMeterValueBool CommitPermissionActiveExport { get; } = new();
    public ObservableMeterValueScalableValue TgThreshold { get; } = new();
    public ObservableMeterValueScalableValue MaxAmperageThreshold { get; } = new();
    public ObservableMeterValueScalableValue MatchedVoltage { get; } = new();
    public ObservableMeterValueScalableValue LowVoltageThreshold { get; } = new();
    public ObservableMeterValueScalableValue HighVoltageThreshold { get; } = new();
    public ObservableMeterValueScalableValue AbortVoltageThreshold { get; } = new();
    public ObservableMeterValueScalableValue ZeroUnsimmetryThreshold { get; } = new();
    public ObservableMeterValueScalableValue ReverseUnsimmetryThreshold { get; } = new();

    /// <summary>
    /// The Driver property is assigned only when a different driver arrives. Passing the current
    /// driver again does nothing.
    /// </summary>
    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver)
            return;

        Driver = driver;
    }

    /// <summary>
    /// Reads through the service's Update call. Nothing changes when there is no meter or no
    /// result.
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
    /// False without a meter. The service is called only when one exists.
    /// </summary>
    public async Task<bool> Write() => MeterManager.Instance is { } meterManager && await _service.Write(meterManager, GetModel());

    /// <summary>
    /// Loads all nine fields from the model, the same way a read does.
    /// </summary>
    public void Init(TheresholdsModel model)
    {
        CommitPermissionActiveExport.Init(model.CommitPermissionActiveExport);
        TgThreshold.Init(model.TgThreshold);
        MaxAmperageThreshold.Init(model.MaxAmperageThreshold);
        MatchedVoltage.Init(model.MatchedVoltage);
        LowVoltageThreshold.Init(model.LowVoltageThreshold);
        HighVoltageThreshold.Init(model.HighVoltageThreshold);
        AbortVoltageThreshold.Init(model.AbortVoltageThreshold);
        ZeroUnsimmetryThreshold.Init(model.ZeroUnsimmetryThreshold);
        ReverseUnsimmetryThreshold.Init(model.ReverseUnsimmetryThreshold);
    }

    /// <summary>
    /// Takes a snapshot of all nine fields, the inverse of Init.
    /// </summary>
    public TheresholdsModel GetModel() => new()
    {
        CommitPermissionActiveExport = CommitPermissionActiveExport.GetModel(),
        TgThreshold = TgThreshold.GetModel(),
        MaxAmperageThreshold = MaxAmperageThreshold.GetModel(),
        MatchedVoltage = MatchedVoltage.GetModel(),
        LowVoltageThreshold = LowVoltageThreshold.GetModel(),
        HighVoltageThreshold = HighVoltageThreshold.GetModel(),
        AbortVoltageThreshold = AbortVoltageThreshold.GetModel(),
        ZeroUnsimmetryThreshold = ZeroUnsimmetryThreshold.GetModel(),
        ReverseUnsimmetryThreshold = ReverseUnsimmetryThreshold.GetModel()
    };
}
