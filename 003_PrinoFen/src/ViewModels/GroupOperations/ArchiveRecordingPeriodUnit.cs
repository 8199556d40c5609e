using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.Archive;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations;

/// <summary>
/// Recording period of one load profile; the profile's period object tells the two units apart.
/// </summary>
public partial class ArchiveRecordingPeriodUnit : WriteGroupOperationBaseUnitModel
{
    private readonly SpodesObject _periodObject;
    /// <summary>
    /// The editor is hosted without its own controls because this unit drives the write.
    /// </summary>
    private readonly ArchiveRecordingPeriodViewModel _model;
    [ObservableProperty]
    protected string _description = string.Empty;
    private readonly Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

    public ArchiveRecordingPeriodUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback, SpodesObject periodObject)
    {
        _showViewCallback = showViewCallback;
        _periodObject = periodObject;
        _model = new(periodObject) { IsControlsVisible = false };
    }

    public string OperationName => _periodObject == SpodesObject.SecondLoadProfilePeriod
        ? StringResources.ArchivePeriodTitleTwo
        : StringResources.ArchivePeriodTitleOne;

    public override bool Validate() => true;

    public void UpdateDescrption()
    {

    }

    public override void SetDriver(RenrilioDriver driver)
    {
        _model.SetDriver(driver);
    }

    /// <summary>
    /// Each profile gets its own entry in the saved file.
    /// </summary>
    public override string Key => $"ArchiveRecordingPeriod_{_periodObject}";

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
        return new(Key, new ArchiveRecordingPeriodConfigurationModel(IsEnabled, _model.GetModel()));
    }

    private void Init(ArchiveRecordingPeriodConfigurationModel? model)
    {
        if (model is null)
        {
            IsEnabled = false;
            // Back to the editor's first period, so a value from an earlier file does not linger.
            _model.Init(_model.Periods[0].Value);
        }
        else
        {
            IsEnabled = model.IsEnabled;
            // A period that is not in the editor's list throws; Open reports it as a bad file.
            _model.Init(model.Period);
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
            var model = element.Deserialize<ArchiveRecordingPeriodConfigurationModel>();
            Init(model);
        }
    }
}
