/*
 * Wraps the thresholds configuration view model, with its own controls hidden, as one unit of a
 * group write. OpenSelector hands that inner view model to the host callback for editing. Write,
 * GetModel and SetDriver all pass through to it, so the values edited there are the ones written
 * and saved. Load restores the enabled flag and the inner values from a saved JsonElement.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.Theresholds;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations;

public partial class TheresholdsSettingsUnit : WriteGroupOperationBaseUnitModel
{
    private readonly TheresholdsViewModel _model = new() { IsControlsVisible = false };
    [ObservableProperty]
    protected string _description = string.Empty;
    private Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

    public TheresholdsSettingsUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback)
    {
        _showViewCallback = showViewCallback;
    }

    /// <summary>
    /// Always valid, even if no values have been edited.
    /// </summary>
    public override bool Validate() => true;

    public void UpdateDescrption()
    {

    }

    public override void SetDriver(RenrilioDriver driver)
    {
        _model.SetDriver(driver);
    }

    public override string Key => "TheresholdsSettings";

    public void OpenSelector()
    {
        _showViewCallback(_model);
    }

    public override async Task<bool> Write()
    {
        if (!IsEnabled) return true;
        Status = StringResources.GroupStatusWrite;
        var result = await _model.Write();
        Status = result ? StringResources.GroupStatusOK : StringResources.GroupStatusError;
        return result;
    }

    public override KeyValuePair<string, object?> GetModel()
    {
        return new(Key, new TheresholdsConfigurationModel(IsEnabled, _model.GetModel()));
    }

    private void Init(TheresholdsConfigurationModel? model)
    {
        // A missing configuration, or one without values, only disables the unit, and the inner
        // view model keeps whatever values it already had.
        if (model?.Model is null)
        {
            IsEnabled = false;
        }
        else
        {
            IsEnabled = model.IsEnabled;
            _model.Init(model.Model);
        }
        UpdateDescrption();
    }

    public override void Load(object? unitModel)
    {
        if (unitModel is null)
        {
            Init(null);
            return;
        }
        // A value that is neither null nor a JsonElement is ignored, and the unit stays as it was.
        if (unitModel is JsonElement element)
        {
            var model = element.Deserialize<TheresholdsConfigurationModel>();
            Init(model);
        }
    }
}
