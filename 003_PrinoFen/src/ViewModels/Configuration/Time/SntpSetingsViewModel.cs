/*
 * Exposes a meter's SNTP settings as bindable properties. Read fetches an SntpModel through the
 * service and copies its fields in via Init. Write rebuilds a model from the properties with
 * GetModel and sends it, and Sync asks the service to synchronize. Every meter call goes through
 * the current MeterManager instance. Without one, Read changes nothing and Write and Sync return
 * false.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Types.Date;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Sntp;
using PrinoFen.Managers.Services.Configuration.Time;

namespace PrinoFen.ViewModels.Configuration.Time
{
    public partial class SntpSetingsViewModel : BaseWriteGroupOperationSettingsViewModel
    {
        private readonly SntpSetingsService _service = new();
        [ObservableProperty]
        private bool _activated;
        [ObservableProperty]
        private string _serverAddress = string.Empty;
        [ObservableProperty]
        private ushort _port;
        [ObservableProperty]
        private byte _attempts;
        [ObservableProperty]
        private bool _isControlsVisible = true;
        [ObservableProperty]
        public TimeSpan _synchronizationTime = new(0, 0, 0);

        public SntpSetingsViewModel() : base()
        {

        }

        public async Task Read()
        {
            var managerInstance = Managers.MeterManager.Instance;
            if (managerInstance == null)
                return;

            var operatinResult = await _service.Update(managerInstance);

            // A null result leaves every property as it was, so a failed read does not blank the
            // form.
            if (operatinResult == null)
                return;

            Init(operatinResult);
        }

        public override void SetDriver(RenrilioDriver driver)
        {
            // When the same driver is passed again, the method returns early and the Driver setter
            // is not run.
            if (driver == _driver)
                return;

            Driver = driver;
        }

        public async Task<bool> Write()
        {
            var managerInstance = Managers.MeterManager.Instance;
            if (managerInstance == null)
                return false;

            return await _service.Write(GetModel(), managerInstance);
        }

        public async Task<bool> Sync()
        {
            var managerInstance = Managers.MeterManager.Instance;
            if (managerInstance == null)
                return false;

            return await _service.Sync(managerInstance);
        }

        public void Init(SntpModel model)
        {
            Activated = model.Activated;
            ServerAddress = model.ServerAddress;
            Port = model.Port;
            Attempts = model.Attempts;
            // Converts the meter's DlmsTime with ToSystemDateTime before storing it in the
            // TimeSpan property.
            SynchronizationTime = model.SynchronizationTime.ToSystemDateTime();
        }

        public SntpModel GetModel()
        {
            // Builds a new model from the current property values on each call, so Write sends
            // whatever the properties hold at that moment.
            return new SntpModel(Activated, ServerAddress, Port, Attempts, new DlmsTime(SynchronizationTime));
        }
    }
}
