/*
 * Reads and writes limiter settings through the current driver's limiter service, rather than
 * through a single meter object. A null link in the manager, driver or service chain is reported
 * as unsupported. A false write status, a null read result or an exception becomes false or null,
 * with an error posted to the status panel.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.DisconnectControl
{
    public class LimiterService
    {
        public async Task<bool> WriteValue(MeterManager instance, LimiterSettingsModel model)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                // Because of the null-conditional chain, a missing manager and a driver without a
                // limiter service both end as unsupported rather than throwing.
                var service = instance.Manager?.CurrentDriver?.Services?.LimiterService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // The service takes the whole model in one call, so there is no partial write to
                // report here.
                var status = await service.Write(instance.Manager, model);
                if (!status)
                {
                    StatusPanelHelper.Send(StringResources.WriteError);
                    return false;
                }

                StatusPanelHelper.Send(StringResources.WriteFinish);
                return true;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.WriteError);
                return false;
            }
        }

        public async Task<LimiterSettingsModel> Update(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.LimiterService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                // A null model from the driver counts as a read failure.
                var model = await service.Read(instance.Manager);
                if (model == null)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    return null;
                }

                StatusPanelHelper.Send(StringResources.ReadFinish);
                return model;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
        }
    }
}
