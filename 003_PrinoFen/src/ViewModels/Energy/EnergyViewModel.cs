/*
 * Shows the meter's energy readings per tariff plus a summary row, with loss figures and a
 * timestamp, and exports them to a CSV file. Read fetches a report through the service, passing
 * whether transformation coefficients should be applied. It keeps the manager's last passport
 * information and hands the report to Init, which builds the table rows and the column titles.
 * SaveToCsv asks the user for a path and writes the text built by CreateCsv, so the file reflects
 * whatever the last successful Read stored. The local apply-coefficients option is enabled or
 * disabled by a messenger subscription that follows whether the meter applies ratios itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Energy;
using Csv;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Energy;
using PrinoFen.ViewModels.PassportInformation;


namespace PrinoFen.ViewModels.Energy;

public partial class EnergyViewModel : PageModelBase
{
    private readonly EnergyService _service = new();
    
    [ObservableProperty] 
    private bool _applyTransformationCoefficients;

    [ObservableProperty] 
    private List<EnergyByTariffVm> _tableModels = new();
    
    [ObservableProperty] 
    private string _activeImportTitle = string.Empty;
    
    [ObservableProperty] 
    private string _activeTitle = string.Empty;
    
    [ObservableProperty] 
    private string _activeExportTitle = string.Empty;
    
    [ObservableProperty] 
    private string _reactiveImportTitle = string.Empty;
    
    [ObservableProperty] 
    private string _reactiveExportTitle = string.Empty;
    
    [ObservableProperty] 
    private string _timestamp = string.Empty;
    
    [ObservableProperty]
    private bool _applyTransformationCoefficientsEnabled = true;
    
    [ObservableProperty] 
    private string _transformLossesTitle = string.Empty;
    
    [ObservableProperty] 
    private string _lineLossesTitle = string.Empty;
    
    [ObservableProperty] 
    private string _transformLosses = string.Empty;
    
    [ObservableProperty] 
    private string _lineLosses = string.Empty;
    
    /// <summary>
    /// Set by Read on each successful read and null until then. While it is null the CSV has no
    /// passport rows and the suggested file name has an empty serial.
    /// </summary>
    public List<InformationListItem>? PassportInformation { get; private set; }
    
    public EnergyViewModel()
    {
        // The null-forgiving access requires a manager instance to exist when this view model is
        // constructed. The initial state is taken from the manager before later changes arrive by
        // message.
        ApplyTransformationRatiosByMeterChanged(MeterManager.Instance!.ApplyTransformationCoefficientsEnabled);
        // StrongReferenceMessenger holds this instance through a strong reference for as long as
        // the registration exists.
        StrongReferenceMessenger.Default.Register<ApplyTransformationRatiosByMeterChanged>(this, (_, msg) =>
        {
            ApplyTransformationRatiosByMeterChanged(msg.ApplyTransformationRatiosByMeter);
        });
    }

    private void ApplyTransformationRatiosByMeterChanged(bool value)
    {
        // Inverted: when the meter itself applies transformation ratios, the local option is
        // disabled. For example, true in the message gives false here.
        ApplyTransformationCoefficientsEnabled = !value;
    }

    /// <summary>
    /// Every active title, including both loss titles, takes its unit from the active value, and
    /// the reactive titles take theirs from the reactive value. Init passes the summary's import
    /// values, so the export columns show the import unit.
    /// </summary>
    private void UpdateTitles(ScalableValue active, ScalableValue reactive)
    {
        ActiveImportTitle = string.Format(StringResources.ActiveImportTitle, active.GetUnitDescription());
        ActiveExportTitle = string.Format(StringResources.ActiveExportTitle, active.GetUnitDescription());
        ActiveTitle = string.Format(StringResources.ActiveTitle, active.GetUnitDescription());
        ReactiveImportTitle = string.Format(StringResources.ReactiveImportTitle, reactive.GetUnitDescription());
        ReactiveExportTitle = string.Format(StringResources.ReactiveExportTitle, reactive.GetUnitDescription());
        TransformLossesTitle = string.Format(StringResources.TransformLossesTitle, active.GetUnitDescription());
        LineLossesTitle = string.Format(StringResources.LineLossesTitle, active.GetUnitDescription());
    }
    public async void Read()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return;
        var result = await _service.Update(manager, ApplyTransformationCoefficients);
        if (result is null)
            return;
        PassportInformation = manager.LastPassportInformation;
        Init(result);
    }

    private void Init(EnergyReportModel modelFromDevice)
    {
        // Copies the tariff list so that appending the summary leaves the report's own list
        // unchanged. The summary becomes the last table row.
        var model = new List<EnergyByTariff>(modelFromDevice.EnergyByTariffs);
        model.Add(modelFromDevice.SummaryEnergy);
        UpdateTitles(modelFromDevice.SummaryEnergy.ActiveImport, modelFromDevice.SummaryEnergy.ReactiveImport);
        TableModels = model.Select(x => new EnergyByTariffVm(x)).ToList();
        // Absent loss values are displayed as "-".
        LineLosses = modelFromDevice.LineLosses?.ToString(6) ?? "-";
        TransformLosses = modelFromDevice.TransformLosses?.ToString(6) ?? "-";
        Timestamp = modelFromDevice.TimeStamp.ToString()!;
    }
    public async Task<string> CreateCsv()
    {
        // Rows are built in this order: one title/value pair per passport item, then a header row
        // that starts with an empty cell, then one row per table entry from
        // EnergyByTariffVm.ToArray.
        var data = new List<string[]>();
        if (PassportInformation is not null)
            data.AddRange(PassportInformation.Select(passportItem => new []
            {
                passportItem.Title,
                passportItem.Value
            }).ToList());
        data.Add(new[]
        {
            string.Empty,
            ActiveImportTitle,
            ActiveExportTitle,
            ActiveTitle,
            ReactiveImportTitle,
            ReactiveExportTitle,
        });
        data.AddRange(TableModels.Select(item => item.ToArray()));
        // Cells are separated by semicolons, and a six-element empty array is passed as the header
        // argument.
        return CsvWriter.WriteToText(new string[6], data, ';', true);
    }
    public async void SaveToCsv()
    {
        // Returns without saving unless the app runs under a classic desktop lifetime with a main
        // window, because the picker comes from that window's storage provider.
        if((Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow is not { } window)
            return;
        // The meter serial from the passport data goes into the suggested name: title, serial, and
        // today's date as dd-MM-yyyy, followed by .csv.
        var declaration = PassportInformation?.FirstOrDefault(x=>x.SpodesObj == SpodesObject.MeterSerial)?.Value ?? string.Empty;

        var file = await window.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = StringResources.Saving,
            SuggestedFileName = StringResources.EneryFileTitle + " " + declaration + " " + DateTime.Now.ToString("dd-MM-yyyy") + ".csv"
        });
        // Cancelling the picker gives null, and a file without a local path is skipped, so nothing
        // is written in either case.
        if (file is { })
        {
            var path = file.TryGetLocalPath();
            if(path is null)
                return;
            var csv = await CreateCsv();
            // Only I/O and access errors are caught here, and they go only to debug output. The
            // user sees no message, and other exceptions are not caught.
            try
            {
                File.WriteAllText(path, csv, Encoding.UTF8);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }
    }
}
