/*
 * Changes the configurator or reader password on a connected meter through the password service of
 * the meter's current driver, and reports progress on the status panel. Each method sends a begin
 * message, finds the driver service and calls it. On success it waits two seconds and then
 * disconnects the meter, so a caller must reconnect before any further exchange. Every failure,
 * including an exception, ends as false with an error or unsupported message.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.Password
{
    public class PasswordService
    {
        public async Task<bool> ChangeConfiguratorPassword(MeterManager instance, string password)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                // A missing manager, driver or service list makes this chain yield null, which is
                // reported as unsupported rather than as a write error. A null instance throws
                // here instead and is handled by the catch.
                var service = instance.Manager?.CurrentDriver?.Services?.PasswordService;
                if(service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                if (!await service.SetConfiguratorPassword(instance.Manager, password))
                {
                    StatusPanelHelper.Send(StringResources.WriteError);
                    return false;
                }

                StatusPanelHelper.Send(StringResources.WriteFinish);
                // The finish message is sent first and the two-second pause comes before the
                // session is closed, so the disconnect is the last step of a successful change.
                await Task.Delay(2000);
                await instance.Disconnect();
                return true;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.WriteError);
            }
            return false;
        }
        public async Task<bool> ChangeReaderPassword(MeterManager instance, string password)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.PasswordService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                if (!await service.SetReaderPassword(instance.Manager, password))
                {
                    StatusPanelHelper.Send(StringResources.WriteError);
                    return false;
                }

                StatusPanelHelper.Send(StringResources.WriteFinish);
                await Task.Delay(2000);
                await instance.Disconnect();
                return true;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.WriteError);
            }
            return false;
        }
    }
}
