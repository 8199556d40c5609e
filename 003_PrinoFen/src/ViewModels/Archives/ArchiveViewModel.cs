/*
 * Update turns the radio choice into optional date bounds and calls UpdateArchive. UpdateArchive
 * reads through the service, scales values with the stored unit settings and, when asked, the
 * transformation ratios, then hands the model to Init. Init is the only writer of the headers,
 * passport rows, grid rows and chart. Both CSV paths reuse exactly these, so an export matches the
 * grid, and before the first successful read it holds no rows. Selecting a grid row moves the
 * chart to that record's index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using Csv;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Archives;
using PrinoFen.Settings.AppPreferences;
using PrinoFen.ViewModels.GroupOperations;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Archives;

/// <summary>
/// One archive panel: reads the archive (all records or a date range), shows it as a table and a
/// chart, and exports it to CSV.
/// </summary>
public partial class ArchiveViewModel : ViewModelBase
{
    private readonly ArchivesService _service;
    private readonly DefaultAppPreferencesManager<UnitSettingsDto> _unitSettings = new("UnitSettings");
    private List<InformationListItem>? _passportInformation;
    private string[] _headers = [];
    private string[]? _selectedArchiveRecord;

    public string Title { get; }

    /// <summary>
    /// Radio-button group name, unique per archive so that the panels do not share one group.
    /// </summary>
    public string SelectMode { get; }

    [ObservableProperty]
    private bool _selectModeAll = true;

    [ObservableProperty]
    private bool _selectModeByDate;

    public CustomDateTimePickerModel ModeStartDateData { get; } = new();

    public CustomDateTimePickerModel ModeEndDateData { get; } = new();

    [ObservableProperty]
    private bool _applyCoefficient;

    public ArchiveChartModel Chart { get; }

    [ObservableProperty]
    private List<string[]> _archivesData = [];

    [ObservableProperty]
    private List<DataGridColumn> _dataColumns = [];

    [ObservableProperty]
    private bool _dataExists;

    public ArchiveViewModel(ArchivesService service)
    {
        _service = service;
        Title = service.Title;
        SelectMode = service.EventProfileObject.ToString();
        Chart = new ArchiveChartModel(service.EventProfileObject);
        // The default range runs from midnight yesterday to the moment the panel was built; a
        // panel opened at 14:30 covers about 38.5 hours.
        ModeStartDateData.SetDate(DateTime.Today.AddDays(-1));
        ModeEndDateData.SetDate(DateTime.Now);
    }

    /// <summary>
    /// Selecting a row moves the chart window to that record.
    /// </summary>
    public string[]? SelectedArchiveRecord
    {
        get => _selectedArchiveRecord;
        set
        {
            SetProperty(ref _selectedArchiveRecord, value);
            // IndexOf compares arrays by reference, so only a row instance taken from ArchivesData
            // is found; any other array gives -1.
            if (value is not null)
                Chart.UpdateVisibleRange(ArchivesData.IndexOf(value));
        }
    }

    public async Task Update()
    {
        // The pickers are read only in by-date mode; in all-records mode both bounds are null,
        // whatever the pickers show.
        await UpdateArchive(SelectModeByDate ? ModeStartDateData.GetDateTime() : null,
            SelectModeByDate ? ModeEndDateData.GetDateTime() : null);
    }

    /// <summary>
    /// Reads the records between the bounds (all records without them). False when the read
    /// fails; the previous data are then kept.
    /// </summary>
    public async Task<bool> UpdateArchive(DateTime? startTime, DateTime? endTime)
    {
        if (MeterManager.Instance is not { } meterManager)
            return false;

        var model = await _service.UpdateArchive(meterManager, startTime, endTime);
        if (model is null)
            return false;

        // The unit settings are loaded afresh on every read, so scalers saved on the preferences
        // page take effect on the next read. When nothing is stored, an empty object is used.
        model.ApplyScalers(_unitSettings.Load() ?? new UnitSettingsDto());
        // Ratios the meter already applies are not applied a second time.
        if (ApplyCoefficient && !meterManager.ApplyTransformationCoefficientsEnabled)
            model.ApplyTransformationCoefficients(await _service.UpdateTransformationCoefficientsValue(meterManager));

        Init(model);
        return true;
    }

    private void Init(ArchiveModel model)
    {
        _passportInformation = model.PassportInformation;
        // Headers follow the first record's elements, so all records are taken to share its
        // layout. An empty archive gives only the time and status columns.
        var elements = model.ArchiveItems.FirstOrDefault()?.ProfileElements ?? [];

        _headers =
        [
            StringResources.ArchiveTimeTitle,
            StringResources.ProfileStatusTitle,
            .. elements.Select(element => element.Value is null
                ? element.SpodesObject.GetDescription()
                : $"{element.SpodesObject.GetDescription()}, {element.Value.GetUnitDescription()}")
        ];

        // Column i binds to index i of each row's string array, so header order and cell order
        // must stay aligned: time, status, then elements.
        DataColumns = _headers.Select((header, index) => (DataGridColumn)new DataGridTextColumn
        {
            Header = header,
            Binding = new Binding($"[{index}]"),
            IsReadOnly = true
        }).ToList();

        // An element without a value shows as "-" but keeps its cell, so later columns do not
        // shift.
        ArchivesData = model.ArchiveItems.Select(item => (string[])
        [
            item.Timestamp.ToString(),
            item.Status.GetDescription(),
            .. item.ProfileElements.Select(element => element.Value?.ToString(element.Accuracy) ?? "-")
        ]).ToList();
        DataExists = ArchivesData.Count > 0;

        Chart.Update(model);
    }

    private string CreateCsv()
    {
        var data = new List<string[]>();
        if (_passportInformation is not null)
            data.AddRange(_passportInformation.Select(item => new[] { item.Title, item.Value }));
        data.Add(_headers);
        data.AddRange(ArchivesData);
        // The blank header array only sets the column count, and the final true leaves that row
        // out, so the real headers are written after the passport lines.
        return CsvWriter.WriteToText(new string[_headers.Length], data, ';', true);
    }

    /// <summary>
    /// With no passport information or no serial entry, the middle part is empty and leaves two
    /// spaces between title and date.
    /// </summary>
    private string GetFileName() =>
        $"{Title} {_passportInformation?.FirstOrDefault(x => x.SpodesObj == SpodesObject.MeterSerial)?.Value ?? string.Empty} {DateTime.Now:dd-MM-yyyy}.csv";

    /// <summary>
    /// The CSV of the data shown, as a file for the group-read archive.
    /// </summary>
    public FileRecord Save() => new(Encoding.UTF8.GetBytes(CreateCsv()), GetFileName());

    public async Task SaveToCsv()
    {
        // Without a classic desktop lifetime there is no main window to host the picker, so
        // nothing is saved.
        if ((Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow is not { } window)
            return;

        var file = await window.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = StringResources.Saving,
            SuggestedFileName = GetFileName()
        });
        var path = file?.TryGetLocalPath();
        // A cancelled picker, or a location without a local path, ends here without writing
        // anything.
        if (path is null)
            return;
        // Encoding.UTF8 makes this file start with a byte-order mark, while the bytes from Save's
        // GetBytes have none.
        await File.WriteAllTextAsync(path, CreateCsv(), Encoding.UTF8);
    }
}
