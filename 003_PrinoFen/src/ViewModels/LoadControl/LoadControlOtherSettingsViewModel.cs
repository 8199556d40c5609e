/*
 * Reads and writes the meter's automatic switch-on count through LoadControlOtherSettingsService.
 * Both actions do nothing when MeterManager.Instance is null.
 */
using PrinoFen.Managers;
using PrinoFen.Managers.Services.DisconnectControl;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.LoadControl
{
    public partial class LoadControlOtherSettingsViewModel : ViewModelBase
    {
        private readonly LoadControlOtherSettingsService _service = new LoadControlOtherSettingsService();

        [ObservableProperty]
        private uint _automaticSwitchOnCount;

        public async Task Update()
        {
            if (MeterManager.Instance is null)
                return;
            var result = await _service.UpdateValue(MeterManager.Instance);
            // A null read result leaves the current count unchanged.
            if (result is not null)
            {
                // If the device returns no count, 0 is shown.
                AutomaticSwitchOnCount = result.AutomaticSwitchOnCount?.Value ?? 0;
            }
        }

        public async Task Write()
        {
            if (MeterManager.Instance is null)
                return;
            // The value currently bound to the view is what gets written.
            await _service.WriteValue(MeterManager.Instance, AutomaticSwitchOnCount);
        }
    }
}
