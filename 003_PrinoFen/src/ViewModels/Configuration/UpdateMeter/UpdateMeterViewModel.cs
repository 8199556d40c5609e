/*
 * Runs the meter update page. On construction it searches for firmware for the connected meter,
 * and Update later downloads and writes what was found. The selected combobox item picks which
 * source view model, online or offline, locates and fetches firmware. The search stores its result
 * in _update, which Update requires. ActionBegin, ActionOk and ActionError set the status text and
 * progress-bar properties for each phase, and Progress feeds reports from the update service into
 * the same properties.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.ComponentModel;

using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;

using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.UpdateMeter;

namespace PrinoFen.ViewModels.Configuration.UpdateMeter;

public partial class UpdateMeterViewModel : PageModelBase
{
    public OnlineUpdateViewModel OnlineUpdateViewModel { get; } = new OnlineUpdateViewModel();
    public OfflineUpdateViewModel OfflineUpdateViewModel { get; } = new OfflineUpdateViewModel();

    /// <summary>
    /// Performs the write to the meter. The source view models only locate and fetch firmware.
    /// </summary>
    private readonly UpdateMeterService _service = new();

    [ObservableProperty]
    private UpdateTypeComboboxItem _selectedUpdateType;
    public List<UpdateTypeComboboxItem> UpdateTypes { get; } =
        new()
        {
            new UpdateTypeComboboxItem(UpdateType.Online), 
            new UpdateTypeComboboxItem(UpdateType.Offline)
        };

    /// <summary>
    /// Holds the result of the last successful search. It stays null until FindUpdate succeeds, and
    /// Update does nothing while it is null.
    /// </summary>
    private DeviceUpdateVersions? _update;

    [ObservableProperty]
    private bool _isIndeterminate;
    [ObservableProperty] 
    private bool _isActionsAvailable = true;
    [ObservableProperty]
    private bool _isProgressBarVisible;
    [ObservableProperty]
    private double _progressBarValue;
    [ObservableProperty]
    private string _status = string.Empty;

    public UpdateMeterViewModel()
    {
        // Online is the first item, so it is the default source. It is set before FindUpdate runs
        // because GetService reads SelectedUpdateType.
        _selectedUpdateType = UpdateTypes.First();
        // The search is started without awaiting so construction does not wait on the meter.
        _ = FindUpdate();
    }

    public async Task FindUpdate()
    {
        ActionBegin(StringResources.UpdateFindStarted);
        
        var service = GetService();
        
        var manager = MeterManager.Instance;
        
        // The search needs a manager whose client session is connected; otherwise it ends with the
        // no-devices status.
        if (manager?.Manager is null || !manager.Manager.Client.Session.IsConnected)
        {
            ActionError(StringResources.UpdateFindNoDevices);
            
            return;
        }

        // All three values are required; they go to the finder as PU version, MI version and serial.
        var buildDateTime = manager.LastPassportInformation?.FirstOrDefault(x => x.SpodesObj == Dlms.Client.DlmsObjectModels.SpodesObject.MeterSerial)?.Value;
        var modelName = manager.LastPassportInformation?.FirstOrDefault(x => x.SpodesObj == Dlms.Client.DlmsObjectModels.SpodesObject.SoftwareVersion)?.Value;
        var hwId = manager.LastPassportInformation?.FirstOrDefault(x => x.SpodesObj == Dlms.Client.DlmsObjectModels.SpodesObject.SoftwareVersionMi)?.Value;
        
        if (modelName is null || hwId is null || buildDateTime is null)
        {
            ActionError(StringResources.NoDataForUpdate);
            return;
        }

        DeviceUpdateVersions? update;
        // A failing lookup ends with the not-found status instead of propagating. This includes a
        // null source from GetService, which throws on the call.
        try
        {
            update = await service.FindFirmware(modelName, hwId, buildDateTime);
        }
        catch (Exception)
        {
            ActionError(StringResources.UpdateNotFound);
            return;
        }

        if (update is null)
        {
            ActionError(StringResources.UpdateNotFound);
            return;
        }

        // _update is assigned only after a non-null result, so a failed search keeps any update
        // found earlier.
        _update = update;
        ActionOk(_update.Title);
    }

    public async Task Update()
    {
        var meterManager = MeterManager.Instance;
        
        // Returns without touching the status when there is no manager or no update has been found
        // yet.
        if (meterManager is null || _update is null)
            return;
        
        ActionBegin(StringResources.GettingFrm);

        try
        {
            // Firmware is fetched by id from whichever source is selected at this moment.
            var firmwares = await GetService().GetFirmwares(_update.Id);

            if (firmwares is null)
            {
                ActionError(StringResources.GettingFrmError);
                return;
            }

            ActionBegin(StringResources.UpdateStatusInProgress);
            
            // Progress is passed as the callback so reports move the bar during the write. A false
            // result or any exception ends with the error status.
            var result = await _service.Update(meterManager, firmwares, Progress);
            
            if (result)
            {
                ActionOk(StringResources.UpdateStatusOk);
            }
            else
            {
                ActionError(StringResources.UpdateStatusError);
            }
        }
        catch (Exception)
        {
            ActionError(StringResources.UpdateStatusError);
        }

    }

    /// <summary>
    /// Enters the busy state: a visible indeterminate bar at zero, with IsActionsAvailable cleared
    /// while work runs.
    /// </summary>
    private void ActionBegin(string title)
    {
        Status = title;
        IsIndeterminate = true;
        IsProgressBarVisible = true;
        ProgressBarValue = 0;
        IsActionsAvailable = false;
    }

    /// <summary>
    /// Returns to the idle state: hides the bar and sets IsActionsAvailable again, with the update
    /// title as status.
    /// </summary>
    private void ActionOk(string updateTitle)
    {
        Status = updateTitle;
        IsIndeterminate = false;
        IsProgressBarVisible = false;
        ProgressBarValue = 0;
        IsActionsAvailable = true;
    }

    /// <summary>
    /// Sets the same idle state as ActionOk; only the status text differs.
    /// </summary>
    private void ActionError(string error)
    {
        Status = error;
        IsIndeterminate = false;
        IsProgressBarVisible = false;
        ProgressBarValue = 0;
        IsActionsAvailable = true;
    }

    /// <summary>
    /// Only the InProgress state gives a determinate bar. For example, InProgress at 40 percent
    /// shows the bar at 40, while any other state shows it indeterminate. A null message clears the
    /// status.
    /// </summary>
    public void Progress(UpdateProgress progress)
    {
        new Task(() =>
        {
            IsIndeterminate = progress.State != UpdateState.InProgress;
            IsProgressBarVisible = true;
            ProgressBarValue = progress.Percent;
            Status = progress.Message ?? string.Empty;
        }).Start();
    }

    /// <summary>
    /// Returns null for any type other than Online or Offline. Both callers use the result inside
    /// their try blocks.
    /// </summary>
    public BaseUpdateSourceService? GetService()
        => SelectedUpdateType.UpdateType switch
        {
            UpdateType.Online => OnlineUpdateViewModel,
            UpdateType.Offline => OfflineUpdateViewModel,
            _ => null
        };
}
