/*
 * Backs the relay disconnect panel. It reads the control mode and state through
 * DisconnectObjectService, writes the mode, and sends connect and disconnect commands, all against
 * MeterManager.Instance. Each action returns without doing anything when there is no meter
 * manager. The list of available modes is filled at construction and again on every DriverLoaded
 * message.
 */
using PrinoFen.Managers;
using PrinoFen.Managers.Services.DisconnectControl;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.LoadControl
{
    public class DisconnectObjectModel : ViewModelBase
    {
        public ControlModeModel ControlModels { get; set; } = new ControlModeModel();
        public ControlStateModel ControlState { get; set; } = new ControlStateModel();
        private DisconnectObjectService Service { get; } = new DisconnectObjectService();

        public DisconnectObjectModel()
        {
            UpdateModels();
            // The default strong-reference messenger holds this object, so the handler keeps
            // refreshing the modes whenever a driver loads.
            StrongReferenceMessenger.Default.Register<DriverLoaded>(this, (r, msg) => 
            {
                UpdateModels();
            });
        }


        public async Task Update()
        {
            if (MeterManager.Instance is null)
                return;
            var result = await Service.UpdateValue(MeterManager.Instance);
            // A null read result leaves the previously shown mode and state in place.
            if (result is not null)
            {
                ControlModels.Value = result.ControlMode;
                ControlState.Value = result.ControlState;
            }
        }

        public async Task Write()
        {
            if (MeterManager.Instance is null)
                return;
            // Expects ControlModels.Value to be non-null, as Update sets it.
            await Service.WriteValue(MeterManager.Instance, ControlModels.Value!.Value);
        }

        public async Task Connect()
        {
            if (MeterManager.Instance is null)
                return;
            await Service.Connect(MeterManager.Instance);
        }

        public async Task Disconnect()
        {
            if (MeterManager.Instance is null)
                return;
            await Service.Disconnect(MeterManager.Instance);
        }


        private void UpdateModels()
        {
            // If the manager, driver or relay settings are missing anywhere along this chain, an
            // empty mode list is used.
            ControlModels.AvailableModes = MeterManager.Instance?.Manager?.CurrentDriver?.UIModels?.RelaySettings?.AvailableModes ?? Array.Empty<Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl.ControlMode>();
        }
    }
}
