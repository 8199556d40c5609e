/*
 * Reads the losses model through the losses service of the meter's current driver and reports
 * progress on the status panel. A driver without that service gets an unsupported status and null;
 * a null read result gets a read-error status and is returned as null; an exception gets the same
 * status and null.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Losses;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Losses
{
    public class LossesService
    {
        public async Task<LossesModel?> Update(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                // Because of the null-conditional chain, a missing instance, manager, driver or
                // services object is treated the same as a driver that lacks the service.
                var service = instance?.Manager?.CurrentDriver?.Services?.LossesService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }
                var profile = await service.Read(instance.Manager);
                if(profile == null)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                }
                else
                {
                    StatusPanelHelper.Send(StringResources.ReadFinish);
                }
                return profile;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
            }
            return null;
        }
    }
}
