/*
 * Builds a group-write configuration from a fixed set of setting units. The user can save it to a
 * .iwc JSON file or load it back, and can write every unit to the connected meter. Each unit is
 * exposed as a named property for binding and is also listed in _units, whose order is the order
 * of validation, saving, loading and writing. Picking a driver loads it from its manufacturer and
 * hands it to every unit. Every unit gets Show, which forwards its settings view model through the
 * default strong-reference messenger.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using Dlms.DriverSystem.Manufacturers;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;

namespace PrinoFen.ViewModels.GroupOperations
{
    public class WritingGroupOperationsViewModel : ViewModelBase
    {
        private readonly WriteGroupOperationBaseUnitModel[] _units;
        private DriverComboboxItem _selectedDriver;
        /// <summary>
        /// This single file type is shared by the save and open pickers, limiting both to *.iwc.
        /// </summary>
        private readonly FilePickerFileType _fileFormat = new("_")
        {
            Patterns = new[] { "*.iwc" }
        };

        public TariffScheduleUnit TariffScheduleUnit { get; } = new ();

        public EventProfileResetUnit EventProfileResetUnit { get; }
        public ArchiveRecordingPeriodUnit LoadProfilePeriod { get; }
        public ArchiveRecordingPeriodUnit SecondLoadProfilePeriod { get; }
        public ArchiveProfileResetUnit ArchiveProfileResetUnit { get; }
        public ArchiveBillingPeriodUnit ArchiveBillingPeriodUnit { get; }
        public TransformationCoefficientsConfigurationUnit TransformationCoefficientsConfigurationUnit { get; }

        public SntpSetingsConfigurationUnit SntpSetingsConfigurationUnit { get; }
        public ClockSetupUnit ClockSetupUnit { get; }
        public OtherClockSettingsUnit OtherClockSettingsUnit { get; }

        public ProtocolManagerSettingsUnit ProtocolManagerSettingsUnit { get; }
        public OptoportSettingsUnit OptoportSettingsUnit { get; }
        public RsSettingsUnit RsSettingsUnit { get; }
        public GsmSettingsUnit GsmSettingsUnit { get; }
        public EthernetSettingsUnit EthernetSettingsUnit { get; }

        public ImpulseSettingsUnit ImpulseSettingsUnit { get; }

        public LimiterSettingsUnit LimiterSettingsUnit { get; }

        public TheresholdsSettingsUnit TheresholdsSettingsUnit { get; }

        /// <summary>
        /// Every unit's Validate is checked; All stops at the first unit that fails.
        /// </summary>
        private bool IsUnitsValid => _units.All(unit => unit.Validate());
        public List<DriverComboboxItem> DriverList { get; }


        public DriverComboboxItem SelectedDriver
        {
            get => _selectedDriver;
            set
            {
                SetProperty(ref _selectedDriver, value);
                // Wait blocks the setter until the driver is loaded and handed to every unit.
                Task.Run(async () => await SetDriver(_selectedDriver)).Wait();
            } 
        }

        public async Task SetDriver(DriverComboboxItem item)
        {
            // First throws when no manufacturer has the item's manufacturer id.
            SetDriver(await DriverManager.Manufacturers.First(x => x.Id == item.Manufacturer).LoadDriver(item.Id)); 
        }
        public void SetDriver(RenrilioDriver driver)
        {
            foreach (WriteGroupOperationBaseUnitModel unit in _units)
            {
                unit.SetDriver(driver);
            }
        }

        public WritingGroupOperationsViewModel()
        {

            // One combobox entry is made for each driver of each manufacturer, tagged with that
            // manufacturer's id.
            DriverList = DriverManager.Manufacturers
                .SelectMany(x =>
                x.DriverList
                .Select(y => new DriverComboboxItem(x.Id, y)))
                .ToList();

            EventProfileResetUnit = new(Show);

            ArchiveProfileResetUnit = new(Show);

            ArchiveBillingPeriodUnit = new(Show);

            TransformationCoefficientsConfigurationUnit = new(Show);

            SntpSetingsConfigurationUnit = new(Show);

            OtherClockSettingsUnit = new (Show);

            ClockSetupUnit = new (Show);

            ProtocolManagerSettingsUnit = new(Show);

            OptoportSettingsUnit = new(Show);

            RsSettingsUnit = new(Show);

            GsmSettingsUnit = new(Show);

            EthernetSettingsUnit = new(Show);

            ImpulseSettingsUnit = new(Show);

            LimiterSettingsUnit = new(Show);

            TheresholdsSettingsUnit = new(Show);

            LoadProfilePeriod = new(Show, SpodesObject.LoadProfilePeriod);
            SecondLoadProfilePeriod = new(Show, SpodesObject.SecondLoadProfilePeriod);

            // The order here sets the order in which units are saved, loaded and written to the
            // meter.
            _units =
            [
                TariffScheduleUnit,
                EventProfileResetUnit,
                ArchiveProfileResetUnit,
                LoadProfilePeriod,
                SecondLoadProfilePeriod,
                ArchiveBillingPeriodUnit,
                TransformationCoefficientsConfigurationUnit,
                SntpSetingsConfigurationUnit,
                ClockSetupUnit,
                OtherClockSettingsUnit,
                ProtocolManagerSettingsUnit,
                OptoportSettingsUnit,
                RsSettingsUnit,
                GsmSettingsUnit,
                EthernetSettingsUnit,
                ImpulseSettingsUnit,
                LimiterSettingsUnit,
                TheresholdsSettingsUnit,
            ];

            // This must come after _units is filled, because the setter pushes the loaded driver
            // into every unit.
            SelectedDriver = DriverList.FirstOrDefault();
        }

        private void Show(BaseWriteGroupOperationSettingsViewModel model)
        {
            StrongReferenceMessenger.Default.Send(model);
        }

        public async Task Save()
        {
            if (!IsUnitsValid)
            {
                StatusPanelHelper.Send(StringResources.CheckSettings);
                return;
            }

            Dictionary<string, object> dictionary = [];

            foreach (WriteGroupOperationBaseUnitModel unit in _units)
            {
                // Each unit supplies its own key; if two units shared a key, the later one would
                // overwrite the earlier entry.
                KeyValuePair<string, object> model = unit.GetModel();
                dictionary[model.Key] = model.Value;
            }

            WritingGroupOperationsFileModel result = new()
            {
                Units = dictionary,
                SelectedDriver = SelectedDriver
            };

            // Without a desktop main window there is no storage provider, so nothing is saved.
            if ((Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow is not { } window)
            {
                return;
            }
            IStorageProvider storageProvider = window.StorageProvider;


            FilePickerSaveOptions options = new()
            {
                Title = StringResources.Saving,
                SuggestedFileName = $"{StringResources.WriteConfig}.iwc",
                FileTypeChoices = new[] { _fileFormat }
            };

            // A cancelled picker returns null, and then nothing is written.
            IStorageFile? file = await storageProvider.SaveFilePickerAsync(options);
            
            
            if (file != null)
            {
                // Storage items with no local file path are skipped.
                if(file.TryGetLocalPath() is not { } path)
                {
                    return;
                }
                string json = JsonSerializer.Serialize(result);
                File.WriteAllText(path, json, System.Text.Encoding.UTF8);
            }
        }

        public async Task Open()
        {
            if ((Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow is not { } window)
            {
                return;
            }
            IStorageProvider storageProvider = window.StorageProvider;


            // The open picker allows one file only, so only the first result is read.
            FilePickerOpenOptions options = new()
            {
                Title = StringResources.Saving,
                AllowMultiple = false,
                FileTypeFilter = new[] { _fileFormat }
            };

            IReadOnlyList<IStorageFile>? file = await storageProvider.OpenFilePickerAsync(options);

            if (file != null && file.Count > 0)
            {
                if (file.First().TryGetLocalPath() is not { } path)
                {
                    return;
                }

                string json = File.ReadAllText(path, System.Text.Encoding.UTF8);
                try
                {
                    if (JsonSerializer.Deserialize<WritingGroupOperationsFileModel>(json) is { } model)
                    {
                        if(model.SelectedDriver is not null)
                            SelectedDriver = DriverList.First(x => x.Title == model.SelectedDriver.Title);

                        foreach (WriteGroupOperationBaseUnitModel unit in _units)
                        {
                            // A unit whose key is missing from the file is loaded with null.
                            object? value = model.Units.ContainsKey(unit.Key) ? model.Units[unit.Key] : null;
                            unit.Load(value);
                        }
                    }
                    else StatusPanelHelper.Send(StringResources.FileOpenError);
                }
                catch (Exception)
                {
                    StatusPanelHelper.Send(StringResources.FileOpenError);
                }                
            }
        }

        public async Task Write()
        {
            if (!IsUnitsValid)
            {
                StatusPanelHelper.Send(StringResources.CheckSettings);
                return;
            }
            MeterManager? manager = MeterManager.Instance;
            if (manager == null)
            {
                return;
            }
            // The connected meter's driver must match the selected one in both Id and
            // Manufacturer, or nothing is written.
            if (manager?.Manager?.CurrentDriver?.Id != SelectedDriver.Id
                || manager?.Manager?.CurrentDriver?.Manufacturer != SelectedDriver.Manufacturer)
            {
                StatusPanelHelper.Send(StringResources.WrongDeviceForConfig);
                return;
            }
            foreach (WriteGroupOperationBaseUnitModel unit in _units)
            {
                // Statuses from an earlier run are cleared so each unit shows only this run's
                // result.
                unit.ClearStatus();
            }

            bool isError = false;
            // tryCount is a failure budget shared across units: each failure lowers it and a
            // success resets it to 3.
            int maxTryCount = 3;
            int tryCount = maxTryCount;
            var timeAfterErrror = new TimeSpan(0, 0, 20);
            foreach (var unit in _units)
            {
                // Once the budget is spent, every remaining unit is marked as skipped and is not
                // written.
                if (isError)
                {
                    unit.Status = StringResources.SkipGroupOperation;
                    continue;
                }

                do
                {
                    if (!(await unit.Write()))
                    {                        
                        // A failure with budget left marks the unit with the error status and
                        // waits 20 seconds; a failure with the budget at zero sets isError.
                        if (tryCount > 0)
                        {
                            tryCount--;
                            unit.Status = StringResources.GroupOperationError;
                            await Task.Delay(timeAfterErrror);
                        }
                        else isError = true;
                    }
                    else
                    {
                        isError = false;
                        tryCount = maxTryCount;
                    }

                } while (tryCount > 0 & isError);

            }
            // This status is sent even when units were skipped.
            StatusPanelHelper.Send(StringResources.WriteComplited);
        }
    }
}
