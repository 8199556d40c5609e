using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using ICSharpCode.SharpZipLib.Zip;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Archives;
using PrinoFen.Routing;
using PrinoFen.ViewModels.Archives;
using PrinoFen.ViewModels.EventProfiles;
using PrinoFen.ViewModels.NetworkParameters;
using PrinoFen.ViewModels.Shared;
using PrinoFen.Views.NetworkParameters;

namespace PrinoFen.ViewModels.GroupOperations;

/// <summary>
/// Group read: reads from the connected meter the network parameters (PDF report), the chosen
/// event journals and the chosen archives over a date range (CSV), and packs them into one zip.
/// </summary>
public partial class ReadingGroupOperationsViewModel : ViewModelBase
{
    private readonly List<ArchiveViewModel> _archives =
    [
        new(new LoadProfileService()),
        new(new SecondLoadProfileService()),
        new(new HourProfileService()),
        new(new DayProfileService()),
        new(new MonthProfileService()),
        new(new YearProfileService()),
        new(new PqpProfileService()),
        new(new StemFrequencyProfileService())
    ];

    private bool _isReading;

    public CustomDateTimePickerModel StartDateTime { get; } = new();

    public CustomDateTimePickerModel EndDateTime { get; } = new();

    [ObservableProperty]
    private bool _applyCoefficients;

    [ObservableProperty]
    private bool _readNetworkParameters;

    /// <summary>
    /// The network-parameters view is laid out (invisibly) only while its report is made, since
    /// the report contains a picture of its chart.
    /// </summary>
    [ObservableProperty]
    private bool _isNetworkParametersViewVisible;

    public NetworkParametersViewModel NetworkParametersViewModel { get; } = new();

    /// <summary>
    /// Set by the view; it renders the network-parameters report.
    /// </summary>
    public NetworkParametersView? NetworkParametersView { get; set; }

    public EventProfilesViewModel EventProfiles { get; }

    public EventProfilesSelectorModel ArchiveProfiles { get; } = new();

    public ReadingGroupOperationsViewModel(HistoryRouter<PageModelBase> router)
    {
        EventProfiles = new EventProfilesViewModel(router);
        ArchiveProfiles.UpdateProfilesList(_archives.Select(archive => archive.Chart.EventProfileObject).ToArray());
        StartDateTime.SetDate(DateTime.Today.AddDays(-1));
        EndDateTime.SetDate(DateTime.Now);
    }

    public async Task Read()
    {
        if (_isReading || MeterManager.Instance is not { } meterManager)
            return;
        if ((Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow is not { } window)
            return;

        var file = await window.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = StringResources.Saving,
            SuggestedFileName = $"{StringResources.GroupReadFileName} {meterManager.Serial} {DateTime.Now:dd-MM-yyyy}.zip"
        });
        var path = file?.TryGetLocalPath();
        if (path is null)
            return;

        _isReading = true;
        try
        {
            var records = await ReadRecords();
            await using var stream = new ZipOutputStream(File.Create(path));
            foreach (var record in records)
                await stream.Add(record);
        }
        finally
        {
            _isReading = false;
        }
    }

    /// <summary>
    /// A part that fails to read is left out of the zip; the other parts are still read.
    /// </summary>
    private async Task<List<FileRecord>> ReadRecords()
    {
        var records = new List<FileRecord>();

        if (ReadNetworkParameters)
        {
            NetworkParametersViewModel.ApplyTransformationCoefficients = ApplyCoefficients;
            IsNetworkParametersViewVisible = true;
            if (await NetworkParametersViewModel.Update())
            {
                // Lets the view lay out and render the new values before its chart is pictured.
                await Dispatcher.UIThread.InvokeAsync(() => { }, DispatcherPriority.Background);
                if (NetworkParametersView?.SaveTo() is { } report)
                    records.Add(report);
            }
            IsNetworkParametersViewVisible = false;
        }

        if (EventProfiles.SelectorModel.IsAnySelected() && await EventProfiles.Update(false))
            records.Add(await EventProfiles.Save());

        var selectedArchives = ArchiveProfiles.GetSelectedProfiles();
        foreach (var archive in _archives.Where(archive => selectedArchives.Contains(archive.Chart.EventProfileObject)))
        {
            archive.ApplyCoefficient = ApplyCoefficients;
            if (await archive.UpdateArchive(StartDateTime.GetDateTime(), EndDateTime.GetDateTime()))
                records.Add(archive.Save());
        }

        return records;
    }
}
