/*
 * Lets the user choose when the meter's billing period closes: on the last day of the month, on
 * the option flagged Next2DayOfMonth, or on a fixed day number. GetModel turns the three flags
 * into a DlmsDateTime, with the choice carried in its Extra flag or its day and Undefined set to
 * All. Write sends that value through ArchiveBillingPeriodService to the meter in
 * MeterManager.Instance. Read fetches the stored value, and Init maps it back onto the flags and
 * the day. With no meter connected, Write returns false and Read does nothing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Types.Date;
using Dlms.DriverSystem;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Archive;
using System;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.Archive
{
    public partial class ArchiveBillingPeriodViewModel : BaseWriteGroupOperationSettingsViewModel
    {
        [ObservableProperty]
        private bool _isPrelastDay;

        [ObservableProperty]
        private bool _isDate;

        [ObservableProperty]
        private bool _isLastDay = true;

        [ObservableProperty]
        private int _selectedDateValue = 1;

        [ObservableProperty]
        private bool _isControlsVisible = true;

        private ArchiveBillingPeriodService _service = new();
        public async Task<bool> Write()
        {
            var device = MeterManager.Instance;
            if (device == null)
                return false;

            DlmsDateTime? model = GetModel();

            if (model is null)
                return false;
            return await _service.WritePeriod(model, device);
        }

        public override void SetDriver(RenrilioDriver driver)
        {
            if (driver == _driver)
                return;
            Driver = driver;
        }

        /// <summary>
        /// The flags are tested in a fixed order and the first true one wins, so while IsLastDay is
        /// true the other two are not looked at. With none set it returns null, and Write then
        /// returns false without contacting the meter.
        /// </summary>
        public DlmsDateTime? GetModel()
        {
            // Placeholder date for the two flag-only cases, where the choice travels in Extra
            // rather than in the date fields.
            var startDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);

            if (IsLastDay)
            {
                return new DlmsDateTime(startDate)
                {
                    Extra = Dlms.Client.Types.Date.DateTimeExtra.LastDayOfMonthSpecified,
                    Undefined = Dlms.Client.Types.Date.DateTimeUndefined.All,
                };
            }
            else if (IsPrelastDay)
            {
                return new DlmsDateTime(startDate)
                {
                    Extra = Dlms.Client.Types.Date.DateTimeExtra.Next2DayOfMonth,
                    Undefined = Dlms.Client.Types.Date.DateTimeUndefined.All,
                };
            }
            else if (IsDate)
            {
                // Built in January of the current year, which has every day number up to 31.
                // The day is the only value intended to be read back.
                var date = new DateTime(DateTime.Now.Year, 1, SelectedDateValue, 0, 0, 0);
                return new DlmsDateTime(date)
                {
                    Extra = Dlms.Client.Types.Date.DateTimeExtra.None,
                    Undefined = Dlms.Client.Types.Date.DateTimeUndefined.All,
                };
            }
            return null;
        }

        public async void Read()
        {
            var device = MeterManager.Instance;
            if (device == null)
                return;
            Init(await _service.UpdatePeriod(device));
        }

        public void Init(DlmsDateTime? periodFromDevice)
        {

            if (periodFromDevice == null)
                return;

            // Extra is tested with HasFlag, so a value carrying both flags counts as last day. A
            // value with neither flag is taken as a fixed day; for example, Day 15 sets
            // SelectedDateValue to 15.
            if (periodFromDevice.Extra.HasFlag(Dlms.Client.Types.Date.DateTimeExtra.LastDayOfMonthSpecified))
            {
                IsLastDay = true;
                return;
            }
            else if (periodFromDevice.Extra.HasFlag(Dlms.Client.Types.Date.DateTimeExtra.Next2DayOfMonth))
            {
                IsPrelastDay = true;
                return;
            }
            else
            {
                IsDate = true;
                SelectedDateValue = periodFromDevice.Day;
                return;
            }
        }
    }
}
