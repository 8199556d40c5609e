/*
 * Firmware update source backed by a local file. OpenFile lets the user pick one file from the
 * main desktop window and passes its local path to the finder's Init, reporting success or failure
 * on the status panel. FindFirmware and GetFirmwares forward to the same finder whether or not a
 * file has been loaded, because only OpenFile initializes it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.Input;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;
using PrinoFen.Managers.Services.Configuration.UpdateMeter;
using PrinoFen.Helpers;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Configuration.UpdateMeter;

public class OfflineUpdateViewModel : BaseUpdateSourceService
{
    private OfflineUpdateFinder _finder = new();
    /// <summary>
    /// The picker filter has an empty display name and matches only the *.ofu pattern.
    /// </summary>
    private readonly FilePickerFileType _fileFormat = new("") { Patterns = new[] { "*.ofu" } };

    public async Task OpenFile()
    {
        // The picker needs a desktop lifetime with a main window, so without both nothing happens
        // and no status is sent.
        if (Avalonia.Application.Current?.ApplicationLifetime is not 
            Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime lifetime ||
            lifetime.MainWindow is not { } window)
        {
            return;
        }

        var picker = window.StorageProvider;
        var result = await picker.OpenFilePickerAsync(new FilePickerOpenOptions
        {
            Title = StringResources.Saving,
            AllowMultiple = false,
            FileTypeFilter = new[] { _fileFormat }
        });

        if (result is not null)
        {
            // Only the first picked file is used; a file with no local path ends the call
            // silently.
            var path = result.FirstOrDefault()?.TryGetLocalPath();
            if (path == null)
            {
                return;
            }
            try
            {
                // Init returning false and Init throwing both end in the same load-error message.
                if (await _finder.Init(path))
                {
                    StatusPanelHelper.Send(StringResources.UpdateLoadOk);
                }
                else
                {
                    StatusPanelHelper.Send(StringResources.UpdateLoadError);
                }
            }
            catch (Exception)
            {
                StatusPanelHelper.Send(StringResources.UpdateLoadError);
            }
        }
    }
    public override async Task<DeviceUpdateVersions> FindFirmware(string puVersion, string miVersion, string serial)
    {
        return await _finder.FindFirmware(puVersion, miVersion, serial);
    }

    public override async Task<UpdateFirmwareImage[]> GetFirmwares(string id)
    {
        return await _finder.GetFirmwares(id);
    }
}
