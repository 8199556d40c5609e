/*
 * Reads and writes a meter's push setup through the push setup service of the current driver, and
 * wraps each call in status panel messages. Both methods report a missing service as unsupported
 * and a false or null result from the driver as an error. An exception is also reported as an
 * error, so callers only ever get true or false, or a model or null, and never an exception.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Push;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.PushSetup
{
    public class PushSetupService
    {
        public async Task<bool> Write(MeterManager instance, PushSetupModel model)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.PushSetupService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // The model is handed to the driver unchanged, with no checks made on it here.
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
        /// Null is returned when the service is unsupported, when the read fails and when an
        /// exception is thrown, so the return value alone cannot tell these apart; only the status
        /// message differs.
        /// </summary>
        public async Task<PushSetupModelWithState> Read(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.PushSetupService;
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
