/*
 * Makes the event profile reset editor one step of a group write, with its choices saved to and
 * loaded from a file. The entry under Key holds the enabled flag and the editor's chosen profiles;
 * Load deserializes it and Init applies it. Write runs the editor's Reset, not a write, and only
 * when the unit is enabled, showing progress in Status.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.EventProfiles;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations;

public partial class EventProfileResetUnit : WriteGroupOperationBaseUnitModel
{
    /// <summary>
    /// The editor is hosted without its own controls because this unit drives the reset.
    /// </summary>
    private readonly ResetEventProfilesListViewModel _model = new() { IsControlsVisible = false };
    [ObservableProperty]
    protected string _description = string.Empty;
    private readonly Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

    public EventProfileResetUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback)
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

    public override string Key => "EventProfileReset";

    public void OpenSelector()
    {
        _showViewCallback(_model);
    }

    public override async Task<bool> Write()
    {
        // Disabled: succeed without resetting any profile.
        if (!IsEnabled) return true;
        Status = StringResources.GroupStatusWrite;
        var result = await _model.Reset();
        Status = result ? StringResources.GroupStatusOK : StringResources.GroupStatusError;
        return result;
    }

    public override KeyValuePair<string, object?> GetModel()
    {
        // The editor's current selection goes into the file entry alongside the enabled flag.
        return new(Key, new ResetEventProfilesConfigurationModel(IsEnabled, _model.GetModel()));
    }

    private void Init(ResetEventProfilesConfigurationModel? model)
    {
        if (model is null)
        {
            // A missing entry disables the unit and inits the editor with no profiles, so profiles
            // chosen from an earlier file do not carry over.
            IsEnabled = false;
            _model.Init(Array.Empty<SpodesObject>());
        }
        else
        {
            IsEnabled = model.IsEnabled;
            _model.Init(model.Profiles);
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
            // JSON null deserializes to null and takes the missing-entry path.
            var model = element.Deserialize<ResetEventProfilesConfigurationModel>();
            Init(model);
        }
    }
}
