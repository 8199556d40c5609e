using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Quality;
using PrinoFen.Reports.Quality;
using PrinoFen.ViewModels.Quality.QualityReport.Models;

namespace PrinoFen.ViewModels.Quality;

/// <summary>
/// Power-quality report: lists the report periods the meter holds, then reads the profiles of the
/// chosen period and saves its report as a PDF in the chosen folder.
/// </summary>
public partial class QualityReportControlViewModel : ViewModelBase
{
    private readonly QualityReportService _service = new();

    /// <summary>
    /// Report periods with the meter data every report of this list shares (serial, type,
    /// transformation ratios, base voltage).
    /// </summary>
    [ObservableProperty]
    private ReportBaseResponse? _profileStorage;

    [ObservableProperty]
    private MaceIndex? _selectedProfile;

    [ObservableProperty]
    private bool _isNeedReconnect;

    [ObservableProperty]
    private bool _isUseProfile;

    [ObservableProperty]
    private bool _isNpcApplyCoefficent;

    /// <summary>
    /// Off while the meter applies the ratios itself, so they cannot be applied twice.
    /// </summary>
    [ObservableProperty]
    private bool _isNpcApplyCoefficentEnabled = true;

    public QualityReportControlViewModel()
    {
        IsNpcApplyCoefficentEnabled = !(MeterManager.Instance?.ApplyTransformationCoefficientsEnabled ?? false);
        StrongReferenceMessenger.Default.Register<ApplyTransformationRatiosByMeterChanged>(this,
            (_, msg) => IsNpcApplyCoefficentEnabled = !msg.ApplyTransformationRatiosByMeter);
    }

    public async Task UpdateReportList()
    {
        if (MeterManager.Instance is not { } meterManager)
            return;
        var storage = await _service.UpdateIndex(meterManager, IsNeedReconnect);
        if (storage is null)
            return;
        ProfileStorage = storage;
        SelectedProfile = storage.Value.FirstOrDefault();
    }

    public async Task Save()
    {
        if (MeterManager.Instance is null || ProfileStorage is null || SelectedProfile is null)
            return;
        if ((Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow is not { } window)
            return;

        var folders = await window.StorageProvider.OpenFolderPickerAsync(new FolderPickerOpenOptions
        {
            Title = StringResources.Saving
        });
        var folder = folders.FirstOrDefault()?.TryGetLocalPath();
        if (folder is null)
            return;

        await SaveTo(folder);
    }

    /// <summary>
    /// Reads the chosen period and writes its report into the folder; returns the file's path, or
    /// null when no period is chosen or a read fails.
    /// </summary>
    public async Task<string?> SaveTo(string folder)
    {
        if (MeterManager.Instance is not { } meterManager || ProfileStorage is not { } storage || SelectedProfile is not { } index)
            return null;

        var report = await CreateReport(meterManager, storage, index);
        if (report is null)
            return null;

        var serial = storage.Serial ?? _service.GetLastSerial(meterManager) ?? string.Empty;
        var path = index.GetPath(folder, serial) + ".pdf";
        PowerQualityReport.Save(report, path);
        return path;
    }

    /// <summary>
    /// Reads everything the report of one period needs; null when any read fails.
    /// </summary>
    private async Task<ReportData?> CreateReport(MeterManager meterManager, ReportBaseResponse storage, MaceIndex index)
    {
        var mace = await _service.GetMace(index, meterManager, IsNeedReconnect);
        if (mace is null)
            return null;

        var pqp = await _service.GetPqp(index, meterManager, IsNeedReconnect);
        if (pqp is null)
            return null;

        var profiles = await _service.GetQualityReportProfiles(meterManager, storage.VoltageTransformation, IsNeedReconnect);
        if (profiles is null)
            return null;

        // Without the frequency profile the frequency data come from the event journals.
        List<DateModel>? frequency = null;
        if (IsUseProfile)
        {
            frequency = await _service.GetFrequncyProfile(index, meterManager, IsNeedReconnect);
            if (frequency is null)
                return null;
        }

        return new ReportData(mace, profiles, pqp, storage.BaseVoltage, frequency, storage,
            IsNpcApplyCoefficentEnabled && IsNpcApplyCoefficent, meterManager.ApplyTransformationCoefficientsEnabled);
    }
}
