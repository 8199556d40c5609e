/*
 * Runs a firmware update on the connected meter through its current driver's update service.
 * Progress events are forwarded to the caller, and the status panel reports start, outcome or
 * failure. After a successful update the meter's passport information is read again.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.UpdateMeter
{
    public class UpdateMeterService
    {
        public async Task<bool> Update(MeterManager instance, UpdateFirmwareImage[] images, Action<UpdateProgress> callback)
        {
            StatusPanelHelper.Send(StringResources.UpdateStatusInProgress);
            try
            {
                // Any missing link in this chain means the driver cannot update, which is reported
                // as unsupported.
                var updService = instance.Manager?.CurrentDriver?.Services?.UpdateService;

                if (updService == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // The callback is subscribed only for the length of this update, so later updates
                // do not call it.
                updService.UpdateProgress += callback;
                var result = await updService.Update(instance.Manager, images);
                updService.UpdateProgress -= callback;

                if (result is false)
                {
                    StatusPanelHelper.Send(StringResources.UpdateStatusError);
                    return false;
                }

                // This uses the static MeterManager.Instance, not the instance parameter, to
                // refresh passport data.
                await MeterManager.Instance.ReadPassportInformation();
                StatusPanelHelper.Send(StringResources.UpdateStatusOk);

                return true;
            }
            catch
            {
                // Any exception from the driver or the refresh is reported as an update error, and
                // the method returns false.
                StatusPanelHelper.Send(StringResources.UpdateStatusError);
            }

            return false;
        }
    }
}
