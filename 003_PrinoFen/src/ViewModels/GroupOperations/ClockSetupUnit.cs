using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.Time;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations;

public partial class ClockSetupUnit : WriteGroupOperationBaseUnitModel
{
    /// <summary>
    /// The editor is hosted without its own controls because this unit drives the write. A group
    /// always writes the PC clock plus the offset, as a loaded configuration does.
    /// </summary>
    private readonly ClockSetupViewModel _model = new() { IsControlsVisible = false, SyncTime = true };
    [ObservableProperty]
    protected string _description = string.Empty;
    private readonly Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

    public ClockSetupUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback)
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

    public override string Key => "ClockSetup";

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
        return new(Key, new ClockSetupConfigurationModel(IsEnabled, _model.GetModel()));
    }

    private void Init(ClockSetupConfigurationModel? model)
    {
        if (model?.Model is null)
        {
            IsEnabled = false;
        }
        else
        {
            IsEnabled = model.IsEnabled;
            // Throws for a mode that is not in the editor's list; Open reports it as a bad file.
            _model.InitGroupModel(model.Model);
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
            var model = element.Deserialize<ClockSetupConfigurationModel>();
            Init(model);
        }
    }
}
