/*
 * Reads and writes the period used for the meter's average active power through
 * AveragePowerService, carried in an ActivePowerForPeriodModel built from Period. With no meter in
 * MeterManager.Instance, Write returns false and Read does nothing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.ActivePowerForPeriod;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.AveragePower;
using System;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.AveragePower
{
    public partial class AveragePowerViewModel : PageModelBase
    {
        [ObservableProperty]
        private uint _period;

        private readonly AveragePowerService _service = new();
        public async Task<bool> Write()
        {
            var device = MeterManager.Instance;
            if (device == null)
                return false;
            return await _service.Write(device, GetModel());
        }

        private ActivePowerForPeriodModel GetModel()
        {
            return new ActivePowerForPeriodModel(Period);
        }

        public async void Read()
        {
            var device = MeterManager.Instance;
            if (device == null)
                return;

            var model = await _service.Read(device);
            // A null result leaves Period at its previous value, which starts at 0.
            if (model == null)
                return;

            Init(model);
        }

        private void Init(ActivePowerForPeriodModel modelFromDevice)
        {
            Period = modelFromDevice.Period;
        }
    }
}
