/*
 * Holds one summer-time on/off setting for the meter as a bindable property and moves it to and
 * from the meter through a service. Read and Write both go through the current MeterManager
 * instance. Without that instance, Read leaves the property unchanged and Write reports false.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using PrinoFen.Managers.Services.Configuration.Time;

namespace PrinoFen.ViewModels.Configuration.Time
{
    public partial class OtherClockSetingsViewModel : BaseWriteGroupOperationSettingsViewModel
    {
        private readonly OtherClockSetingsService _service = new();
        [ObservableProperty]
        private bool _isSummerTimeEnabled;
        [ObservableProperty]
        private bool _isControlsVisible = true;

        public OtherClockSetingsViewModel() : base()
        {

        }

        public override void SetDriver(RenrilioDriver driver)
        {
            // When the same driver is passed again, the method returns early and the Driver setter
            // is not run.
            if (driver == _driver)
                return;

            Driver = driver;
        }

        public async Task Read()
        {
            var managerInstance = Managers.MeterManager.Instance;
            if (managerInstance == null)
                return;

            var operationResult = await _service.Update(managerInstance);

            // A null result means nothing was read, so the displayed value keeps what it had
            // before.
            if (operationResult == null)
                return;

            Init(operationResult.Value);
        }

        public async Task<bool> Write()
        {
            var managerInstance = Managers.MeterManager.Instance;
            if (managerInstance == null)
                return false;

            return await _service.Write(IsSummerTimeEnabled, managerInstance);
        }

        public bool GetModel()
        {
            return IsSummerTimeEnabled;
        }

        public void Init(bool? isSummerTimeEnabled)
        {
            // A null value turns off summer time, since GetValueOrDefault gives false.
            IsSummerTimeEnabled = isSummerTimeEnabled.GetValueOrDefault();
        }
    }
}
