/*
 * Lets a group operation carry a tariff schedule read from a JSON .its file and write it to
 * meters. Open parses the picked file into Model and FileName. Load and GetModel move IsEnabled,
 * FileName and Model into and out of a saved configuration. Write sends Model through the tariff
 * schedule service with the shared meter manager. Description shows FileName only while Model is
 * set, so each path that changes Model ends by calling UpdateDescrption.
 */
using Avalonia;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.TariffSchedule;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.TariffSchedule;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using System.IO;

namespace PrinoFen.ViewModels.GroupOperations;

public partial class TariffScheduleUnit : WriteGroupOperationBaseUnitModel
{
    /// <summary>
    /// The picker offers only *.its files, and the file type's display name is left empty.
    /// </summary>
    private readonly FilePickerFileType _fileFormat = new("")
    {
        Patterns = new[] { "*.its" },
    };

    [ObservableProperty]
    protected string _description = string.Empty;

    private readonly TariffScheduleService _service = new();

    /// <summary>
    /// A disabled unit always validates; an enabled one needs a loaded schedule.
    /// </summary>
    public override bool Validate() => !IsEnabled || Model is not null;

    /// <summary>
    /// The driver is ignored here, because Write goes through MeterManager.Instance instead.
    /// </summary>
    public override void SetDriver(RenrilioDriver driver) { }

    public string FileName { get; private set; } = string.Empty;

    public void UpdateDescrption()
    {
        Description = Model is null ? string.Empty : FileName;
    }

    public DlmsTariffScheduleModel? Model { get; private set; }

    public override string Key => "TariffSchedule";

    public async Task Open()
    {
        // Runs only under a classic desktop lifetime whose main window has a storage provider;
        // otherwise it returns and changes nothing.
        if (Application.Current?.ApplicationLifetime is not IClassicDesktopStyleApplicationLifetime desktop) return;

        var provider = desktop.MainWindow?.StorageProvider;
        if (provider is null) return;
        var options = new FilePickerOpenOptions()
        {
            Title = StringResources.Saving,
            AllowMultiple = false,
            FileTypeFilter = new[] { _fileFormat },
        };
        var result = await provider.OpenFilePickerAsync(options);
        if (result is not null)
        {
            // Only the first chosen file is used, and a file with no local path is skipped.
            var path = result.FirstOrDefault()?.TryGetLocalPath();
            if (path is null) return;
            var data = File.ReadAllText(path);
            // A parse failure keeps the previous Model and FileName and is reported through the
            // status panel.
            try
            {
                var model = JsonSerializer.Deserialize<DlmsTariffScheduleModel>(data);
                Model = model;
                FileName = Path.GetFileName(path);
                UpdateDescrption();
            }
            catch (Exception) { StatusPanelHelper.Send(StringResources.FileOpenError); }
        }
    }

    public override async Task<bool> Write()
    {
        // A disabled unit counts as written, so it does not fail the group.
        if (!IsEnabled) return true;
        var manager = MeterManager.Instance;
        if (manager == null)
        {
            Status = StringResources.GroupStatusError;
            return false;
        }
        // A missing schedule fails without changing Status, unlike a missing manager.
        if (Model == null) return false;
        Status = StringResources.GroupStatusWrite;
        var result = await _service.WriteTariffSchedule(Model, manager);
        Status = result ? StringResources.GroupStatusOK : StringResources.GroupStatusError;
        return result;
    }

    public override KeyValuePair<string, object?> GetModel()
    {
        return new(Key, new TariffScheduleConfigurationModel(IsEnabled, FileName, Model));
    }

    private void Init(TariffScheduleConfigurationModel? model)
    {
        // A null configuration, including one read from JSON null, resets the unit to disabled and
        // empty.
        if (model == null)
        {
            IsEnabled = false;
            FileName = string.Empty;
            Model = null;
        }
        else
        {
            IsEnabled = model.IsEnabled;
            FileName = model.FileName;
            Model = model.Model;
        }
        UpdateDescrption();
    }

    public void ClearTS()
    {
        Model = null;
        FileName = string.Empty;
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
            var model = element.Deserialize<TariffScheduleConfigurationModel>();
            Init(model);
        }
    }
}
