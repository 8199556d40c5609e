/*
 * Writes and reads a meter's threshold settings through the thresholds service of the current
 * driver, with status panel messages marking the start and outcome of each exchange. Write yields
 * true only when the driver reports success. Update yields the model read from the meter, or null
 * when the service is missing, the read returns null or an exception is thrown.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Theresholds;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.Theresholds
{
    public class TheresholdsService
    {
        public async Task<bool> Write(MeterManager instance, TheresholdsModel model)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.TheresholdsService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // A false result from the driver is reported as a write error. Anything the driver
                // throws is caught below and reported the same way.
                bool isOk = await service.Write(instance.Manager, model);

                if (!isOk)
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
            }
            return false;
        }
        /// <summary>
        /// This only reads: it sends read status messages and never writes to the meter.
        /// </summary>
        public async Task<TheresholdsModel> Update(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.TheresholdsService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                var model = await service.Read(instance.Manager);

                if (model is null)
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
            }
            return null;
        }
    }
}
