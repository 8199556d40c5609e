/*
 * Wraps a protocol-settings editor for a group write. The driver goes to the editor, and the
 * editor opens through the host's callback. Writing goes through the editor only when the unit is
 * enabled, and the outcome is shown in Status. GetModel and Load round-trip the enabled flag and
 * the editor's model under Key.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.Interfaces;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations;

public partial class ProtocolManagerSettingsUnit : WriteGroupOperationBaseUnitModel
{
    /// <summary>
    /// The editor is hosted without its own controls because this unit drives the write.
    /// </summary>
    private readonly ProtocolManagerSettingsViewModel _model = new() { IsControlsVisible = false };
    [ObservableProperty]
    protected string _description = string.Empty;
    private readonly Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

    public ProtocolManagerSettingsUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback)
    {
        _showViewCallback = showViewCallback;
    }

    /// <summary>
    /// An enabled unit needs a protocol assignment the meter accepts; the reason goes to the status panel.
    /// </summary>
    public override bool Validate() => !IsEnabled || _model.ValidateProtocolSettings();

    public void UpdateDescrption()
    {

    }

    public override void SetDriver(RenrilioDriver driver)
    {
        _model.SetDriver(driver);
    }

    /// <summary>
    /// GetModel saves the unit's model under this key, so changing it changes how saved entries are
    /// keyed.
    /// </summary>
    public override string Key => "ProtocolManagerSettings";

    public void OpenSelector()
    {
        _showViewCallback(_model);
    }

    public override async Task<bool> Write()
    {
        // A disabled unit reports success without touching the meter, so it never fails the group
        // write.
        if (!IsEnabled) return true;
        Status = StringResources.GroupStatusWrite;
        var result = await _model.Write();
        // Status shows writing until the editor's write finishes, then OK or Error to match the
        // returned result.
        Status = result ? StringResources.GroupStatusOK : StringResources.GroupStatusError;
        return result;
    }

    public override KeyValuePair<string, object?> GetModel()
    {
        return new(Key, new ProtocolManagerSettingsConfigurationModel(IsEnabled, _model.GetModel()));
    }

    private void Init(ProtocolManagerSettingsConfigurationModel? model)
    {
        // A missing model disables the unit but leaves the editor's current values untouched.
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
        // Only a JsonElement is read; a value of any other type leaves the unit unchanged.
        if (unitModel is JsonElement element)
        {
            // A JSON null deserializes to null, which Init treats as missing and so disables the
            // unit.
            var model = element.Deserialize<ProtocolManagerSettingsConfigurationModel>();
            Init(model);
        }
    }
}
