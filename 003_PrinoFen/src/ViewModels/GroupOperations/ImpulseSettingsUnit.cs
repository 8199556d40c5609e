/*
 * Hosts the impulse output editor as one step of a group write, saved and reloaded under Key. It
 * validates: an enabled unit needs a selected mode, and GetModel saves no settings when none is
 * selected. Load hands the deserialized entry to Init; Write calls the editor's write only when
 * enabled and shows progress in Status.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.ImpulseSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations;

public partial class ImpulseSettingsUnit : WriteGroupOperationBaseUnitModel
{
    private readonly ImpulseViewModel _model = new() { IsControlsVisible = false };
    [ObservableProperty]
    protected string _description = string.Empty;
    private readonly Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

    public ImpulseSettingsUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback)
    {
        _showViewCallback = showViewCallback;
    }

    /// <summary>
    /// An enabled unit needs a selected mode. A driver without impulse modes leaves none.
    /// </summary>
    public override bool Validate() => !IsEnabled || HasSelectedMode;

    /// <summary>
    /// Any selected mode counts; an empty mode list gives false, so an enabled unit then fails
    /// Validate.
    /// </summary>
    private bool HasSelectedMode => _model.Modes.Any(mode => mode.IsSelected);

    public void UpdateDescrption()
    {

    }

    public override void SetDriver(RenrilioDriver driver)
    {
        _model.SetDriver(driver);
    }

    public override string Key => "ImpulseSettings";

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
        // Example: enabled with no mode selected saves IsEnabled true and Model null, and Init
        // later turns that unit off because Model is null.
        return new(Key, new ImpulseSettingsConfigurationModel(IsEnabled, HasSelectedMode ? _model.GetModel() : null));
    }

    private void Init(ImpulseSettingsConfigurationModel? model)
    {
        // Without settings the unit is disabled and the editor is left as it was.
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
        if (unitModel is JsonElement element)
        {
            var model = element.Deserialize<ImpulseSettingsConfigurationModel>();
            Init(model);
        }
    }
}
