/*
 * Wraps the transformation coefficients view model, with its controls hidden, as one unit of a
 * group write. The host shows that inner view model through the callback when OpenSelector is
 * called. Write, GetModel and SetDriver pass through to it, so edits made there are what gets
 * written and saved. Load feeds a saved JsonElement back in through Init.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.UserData;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations;

public partial class TransformationCoefficientsConfigurationUnit : WriteGroupOperationBaseUnitModel
{
    private readonly TransformationCoefficientsConfigurationViewModel _model = new() { IsControlsVisible = false };
    [ObservableProperty]
    protected string _description = string.Empty;
    private readonly Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

    public TransformationCoefficientsConfigurationUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback)
    {
        _showViewCallback = showViewCallback;
    }

    public override bool Validate() => true;

    public void UpdateDescrption()
    {

    }

    public override void SetDriver(RenrilioDriver driver)
    {
        _model.SetDriver(driver);
    }

    public override string Key => "TransformationСoefficientsConfiguration";

    public void OpenSelector()
    {
        _showViewCallback(_model);
    }

    public override async Task<bool> Write()
    {
        // A disabled unit is skipped and reported as success, and Status stays as it was.
        if (!IsEnabled) return true;
        Status = StringResources.GroupStatusWrite;
        var result = await _model.Write();
        Status = result ? StringResources.GroupStatusOK : StringResources.GroupStatusError;
        return result;
    }

    public override KeyValuePair<string, object?> GetModel()
    {
        return new(Key, new TransformationCoefficientsConfigurationModel(IsEnabled, _model.GetModel()));
    }

    private void Init(TransformationCoefficientsConfigurationModel? model)
    {
        // Unlike the thresholds unit, a missing configuration also resets the inner view model to
        // fresh coefficients, so values from an earlier load do not survive.
        if (model?.Coefficients is null)
        {
            IsEnabled = false;
            _model.Init(new());
        }
        else
        {
            IsEnabled = model.IsEnabled;
            _model.Init(model.Coefficients);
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
        if (unitModel is JsonElement element)
        {
            // JSON null comes back as null and resets the unit in the same way as a null argument.
            var model = element.Deserialize<TransformationCoefficientsConfigurationModel>();
            Init(model);
        }
    }
}
