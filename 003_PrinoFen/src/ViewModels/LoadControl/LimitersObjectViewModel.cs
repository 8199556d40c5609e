/*
 * Lists every limiter of the meter for editing. Read fetches a LimiterSettingsModel through
 * LimiterService and rebuilds Models with one LimiterObjectModel per entry. Write sends the
 * collection built by GetModel back through the same service against MeterManager.Instance.
 */
using PrinoFen.Managers;
using PrinoFen.Managers.Services.DisconnectControl;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.LoadControl
{
    public partial class LimitersObjectViewModel : BaseWriteGroupOperationSettingsViewModel
    {
        [ObservableProperty]
        private bool _isControlsVisible = true;
        private LimiterService _service { get; } = new LimiterService();

        public ObservableCollection<LimiterObjectModel> Models { get; } = new ObservableCollection<LimiterObjectModel>();

        public LimitersObjectViewModel()
        {
        }

        public override void SetDriver(RenrilioDriver driver)
        {
            // Passing the current driver again does nothing. Otherwise the driver goes through the
            // Driver property.
            if (driver == _driver)
                return;
            else
                Driver = driver;
        }


        /// <summary>
        /// Being async void, Read returns before the fetch finishes and cannot be awaited by
        /// callers.
        /// </summary>
        public async void Read()
        {
            if (MeterManager.Instance is null)
                return;
            var result = await _service.Update(MeterManager.Instance);
            // A null result keeps the rows already shown.
            if (result is null)
                return;
            Init(result);
        }


        public void Init(LimiterSettingsModel modelFromDevice)
        {
            // All rows are replaced, in the order the device returned them.
            Models.Clear();
            foreach (var item in modelFromDevice.Values)
            {
                Models.Add(new LimiterObjectModel(item));
            }
        }

        public async Task<bool> Write()
        {
            // With no meter manager there is nothing to write to, so Write reports failure.
            if (MeterManager.Instance is null)
                return false;
            return await _service.WriteValue(MeterManager.Instance, GetModel());
        }

        public LimiterSettingsModel GetModel()
        {
            // Each call builds a fresh model, with entries in Models order.
            var retval = new LimiterSettingsModel();
            foreach (var item in Models)
            {
                retval.Values.Add(item.GetModel());
            }
            return retval;
        }
    }
}
