/*
 * Holds an editable list of indication modes, each tagged with a cycle number, and moves that list
 * between the view, the meter and `.iti` files. The modes a user can pick come from the driver's
 * UI models. `GetModel` groups the list by cycle into an `IndicationModel`, which is either
 * written through the service or serialized to JSON. `Read` and `Open` load such a model back
 * through `Init`. After each add, remove or load, `MaxCycle` is recomputed so new modes can only
 * join an existing cycle or the next one, within the driver's limit.
 */
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Assets;
using PrinoFen.Managers.Services.Configuration.Indication;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using PrinoFen.ViewModels.Shared;
using PrinoFen.Managers;
using PrinoFen.Helpers;

namespace PrinoFen.ViewModels.Configuration.Indication;

public partial class IndicationSettingsViewModel : BaseWriteGroupOperationSettingsViewModel
{
    [ObservableProperty]
    private AvailableIndicationModeModel _selectedNewMode;

    [ObservableProperty]
    private IndicationModeModel _selectedMode;

    [ObservableProperty]
    private bool _isControlsVisible = true;

    private IndicationSettingsService _service = new();

    public ObservableMeterValueByte SwitchTime { get; set; } = new();

    [ObservableProperty]
    private ObservableCollection<IndicationModeModel> _modes = new ();

    [ObservableProperty]
    private List<AvailableIndicationModeModel> _availableIndicationModeModels = new();

    [ObservableProperty]
    private byte _newCycle = 1;

    [ObservableProperty]
    private byte _maxCycle = 1;
    private byte _maxDriverCycle = 1;
    private readonly FilePickerFileType _fileFormat = new("") { Patterns = new[] { "*.iti" } };

    public IndicationSettingsViewModel()
    {
        UpdateModels();
        // Driver-loaded messages refresh the models only until `SetDriver` is called, because that
        // call unregisters this handler.
        StrongReferenceMessenger.Default.Register<DriverLoaded>(this, (r, msg) => UpdateModels());
    }

    public override void SetDriver(RenrilioDriver driver)
    {
        // Setting the same driver again skips the refresh and keeps the message registration.
        if (driver == _driver) return;
		Driver = driver;
        if (StrongReferenceMessenger.Default.IsRegistered<DriverLoaded>(this))
        {
            StrongReferenceMessenger.Default.Unregister<DriverLoaded>(this);
        }
        UpdateModels();
    }

    private void UpdateModels()
    {
        // With no driver or no UI models, the cycle limit falls back to 1.
        _maxDriverCycle = Driver?.UIModels?.MaxIndicationModeCount ?? 1;
        UpdateCycleCount();
        UpdateModes(Driver?.UIModels?.AvailableIndicationModes);
    }

    private void UpdateCycleCount()
    {
        // The limit is the highest used cycle plus one, capped by the driver. For example, cycles
        // {1,2} with a driver maximum of 4 give 3, and the same cycles with a maximum of 2 give 2.
        // An empty list gives 1.
        MaxCycle = (byte)Math.Min(Modes.Count > 0 ? Modes.Max(m => m.Cycle) + 1 : 1, _maxDriverCycle);
        if (NewCycle > MaxCycle) { NewCycle = 1; }
    }

    private void UpdateModes(Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.IndicationMode[]? availableIndicationModes)
    {
        // A null list leaves the previous choices in place rather than clearing them.
        if (availableIndicationModes == null) return;
		AvailableIndicationModeModels = availableIndicationModes.Select(x => new AvailableIndicationModeModel(x.GetDescription(), x)).ToList();
    }

    public async Task<bool> Write()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null) return false;
        var result = await _service.Write(meterManager, GetModel());
        return result;
    }

    public async Task Save()
    {
        // File dialogs need a classic desktop lifetime with a main window, and without one nothing
        // happens.
        var window = (Avalonia.Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;
        if (window is null) return;
        var topLevel = window.StorageProvider;
        var file = await topLevel.SaveFilePickerAsync(new FilePickerSaveOptions()
        {
            Title = StringResources.Saving,
            SuggestedFileName = StringResources.IndicationModeFile + ".iti",
            FileTypeChoices = new[] { _fileFormat }
        });
        if (file != null)
        {
            var localPath = file.TryGetLocalPath();
            // Only files with a local path are written. Other storage items are silently ignored.
            if (localPath is null) return;
            var fileSettings = JsonSerializer.Serialize(GetModel());
            System.IO.File.WriteAllText(localPath, fileSettings, System.Text.Encoding.UTF8);
        }
    }

    public async Task Open()
    {
        var window = (Avalonia.Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;
        if (window is null) return;
        var topLevel = window.StorageProvider;
        var files = await topLevel.OpenFilePickerAsync(new FilePickerOpenOptions()
        {
            Title = StringResources.Saving,
            AllowMultiple = false,
            FileTypeFilter = new[] { _fileFormat }
        });
        if (files != null && files.Count > 0)
        {
            var localPath = files.First().TryGetLocalPath();
            if (localPath is null) return;
            string fileSettings = System.IO.File.ReadAllText(localPath);
            // Only deserialization is guarded. A failure to read the file itself is not caught
            // here.
            try
            {
                var fileModel = JsonSerializer.Deserialize<IndicationModel>(fileSettings);
                if (fileModel is not null) Init(fileModel);
            }
            catch (Exception)
            {
                StatusPanelHelper.Send(StringResources.FileOpenError);
            }
        }
    }

    private IndicationModel GetModel()
    {
        var model = new IndicationModel();
		model.Modes.Value = new Dictionary<byte, IndicationMode[]>();
        model.SwitchTime.Init(SwitchTime.GetModel());
		// Within each cycle, modes keep their order in `Modes`, which is the display order.
		foreach (byte cycle in Modes.Select(x => x.Cycle).Distinct().ToList())
		{
			model.Modes.Value[cycle] = Modes.Where(x=>x.Cycle == cycle).Select(x => x.Mode).ToArray();
		}
		return model;
	}


	public void RemoveMode()
    {
        if (SelectedMode != null)
        {
            Modes.Remove(SelectedMode);
			// Removing the last mode of a cycle leaves a gap. For example, cycles {1,3} give
			// missing [2], so every mode above 2 is decremented, which turns 3 into 2. The search
			// is repeated until no gap remains.
			var missings = SequenceFindMissings(Modes.Select(m => m.Cycle).ToList());
			while (missings != null && missings.Count() > 0) 
            {
				var first = missings.First();
				foreach(var mode in Modes) 
                {
					if (first < mode.Cycle)
					{ 
                        mode.Cycle--;
					}
                }
				missings = SequenceFindMissings(Modes.Select(m => m.Cycle).Distinct().ToList());
			}
			UpdateCycleCount();
        }
    }

    /// <summary>
    /// The sequence is treated as if it started at 0, so 0 is added when absent. Each adjacent pair
    /// then contributes the values strictly between them. For example, [0,1,3] yields diff 1 for
    /// the pair (1,3), giving Range(2,1) = [2]. Duplicates give a negative diff and add nothing.
    /// The passed list is modified, so callers pass a fresh list.
    /// </summary>
    private List<byte> SequenceFindMissings(IList<byte> sequence)
    {
		if (!sequence.Contains(0))
		{
			sequence.Add(0);
			sequence = sequence.OrderBy(m => m).ToList();
		}
		var missing = new List<int>();
        if (sequence != null && sequence.Any())
        {
            sequence.Aggregate((seed, aggr) =>
            {
                var diff = aggr - seed - 1;
                if (diff > 0)
                {
                    missing.AddRange(Enumerable.Range(aggr - diff, diff));
                }
                return aggr;
            });
        }
        return missing.Select(d => (byte)d).ToList();
    }

    public void AddMode()
    {
        if (SelectedNewMode != null)
        {
            Modes.Add(new IndicationModeModel(SelectedNewMode.Mode.GetDescription(), NewCycle, SelectedNewMode.Mode));
            // The list is replaced with a new sorted collection rather than changed in place. This
            // raises a change notification for `Modes` and keeps cycles ascending. Because
            // `OrderBy` is stable, insertion order within a cycle is preserved.
            Modes = new ObservableCollection<IndicationModeModel>(Modes.OrderBy(i => i.Cycle));
            UpdateCycleCount();
        }
    }

    /// <summary>
    /// The method is `async void`, so callers cannot await it. The view model updates whenever the
    /// service replies.
    /// </summary>
    public async void Read()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null) return;
        var result = await _service.Update(meterManager);
        // A failed or empty read leaves the current settings untouched.
        if (result is null) return;
        Init(result);
    }

    /// <summary>
    /// Replaces all modes with those from the model, using each dictionary key as the cycle of its
    /// modes. The rows are added in dictionary enumeration order and are not re-sorted.
    /// </summary>
    public void Init(IndicationModel modelFromDevice)
    {
        SwitchTime.Init(modelFromDevice.SwitchTime);
        Modes.Clear();
        foreach (var mode in modelFromDevice.Modes.Value)
        {
            foreach (var item in mode.Value)
            {
                Modes.Add(new IndicationModeModel(item.GetDescription(), mode.Key, item));
            }
        }
        UpdateCycleCount();
    }
}
