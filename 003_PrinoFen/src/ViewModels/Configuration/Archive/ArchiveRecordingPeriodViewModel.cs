/*
 * Edits how often a load profile archive records. The user picks one of a fixed list of periods,
 * and Write sends its Value through a BaseArchivePeriodService built for the SpodesObject passed
 * to the constructor, so one class serves both load profiles. Read asks the meter for the current
 * value and selects the matching item. GetModel and Init expose the raw value so callers can store
 * or restore it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Archive;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.Archive
{
    public partial class ArchiveRecordingPeriodViewModel : BaseWriteGroupOperationSettingsViewModel
    {
        public List<ArchivePeriodItem> Periods { get; } = ArchivePeriodItem.GetAllPeriods();

        [ObservableProperty]
        private ArchivePeriodItem _selectedPeriod;


        [ObservableProperty]
        private bool _isControlsVisible = true;
        private readonly BaseArchivePeriodService _service;

        public ArchiveRecordingPeriodViewModel(SpodesObject periodObject)
        {
            // Starts on the first item, 60, so a selection exists before any read or write.
            SelectedPeriod = Periods[0];
            _service = new(periodObject);
        }

        public override void SetDriver(RenrilioDriver driver)
        {
            if (driver == _driver)
                return;
            Driver = driver;
        }

        public async Task<bool> Write()
        {
            var device = MeterManager.Instance;
            if (device == null)
                return false;
            return await _service.WritePeriod(SelectedPeriod.Value, device);
        }

        public async void Read()
        {
            var device = MeterManager.Instance;
            if (device == null)
                return;

            var periodFromDevice = await _service.UpdatePeriod(device);
            if (periodFromDevice == null)
                return;
            // A value that is not in the list, for example 240, leaves the selection as it was.
            SelectedPeriod = Periods.FirstOrDefault(period => period.Value == periodFromDevice) ?? SelectedPeriod;
        }

        public uint GetModel()
        {
            return SelectedPeriod.Value;
        }

        public void Init(uint model)
        {
            // Uses First, so a value missing from Periods throws instead of keeping the old
            // selection as Read does.
            SelectedPeriod = Periods.First(peroid => peroid.Value == model);
        }
    }

    public class ArchivePeriodItem
    {
        public string Title { get; }
        public uint Value { get; }

        public ArchivePeriodItem(uint value)
        {
            Value = value;
            // Integer division by 60, so 300 shows as "5" and 3600 as "60".
            Title = (value / 60).ToString();
        }

        /// <summary>
        /// Builds a new list on each call, so each view model owns its own items.
        /// </summary>
        public static List<ArchivePeriodItem> GetAllPeriods()
        {
            return new()
            {
                new ArchivePeriodItem(60),
                new ArchivePeriodItem(120),
                new ArchivePeriodItem(180),
                new ArchivePeriodItem( 300),
                new ArchivePeriodItem( 600),
                new ArchivePeriodItem( 900),
                new ArchivePeriodItem( 1200),
                new ArchivePeriodItem( 1800),
                new ArchivePeriodItem( 3600),
            };
        }
    }
}
