/*
 * Reads, writes and triggers SNTP time settings on a meter through the SNTP service of the current
 * driver. Each method first requires that the service exists and reports itself as supported for
 * this manager, and sends an unsupported message otherwise. It then calls the service and reports
 * the outcome on the status panel. Exceptions are caught and reported as errors, so nothing is
 * thrown to the caller. Sync uses its own begin, OK and error messages rather than the read and
 * write ones.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Sntp;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.Time
{
    internal class SntpSetingsService
    {
        public async Task<SntpModel> Update(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                // Here instance itself is also accessed with a null-conditional, so a null
                // instance gives a null service and takes the unsupported branch instead of
                // throwing.
                var service = instance?.Manager?.CurrentDriver?.Services?.SntpService;
                // Short-circuit evaluation means IsSupported is called only when the service
                // exists, so it never runs on null.
                if(service == null || service is null || !service.IsSupported(instance.Manager))
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                // A null model is still returned as it is; only the message tells a failed read
                // apart from a successful one.
                var model = await service.Read(instance.Manager);
                if (model is null)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                }
                else
                {
                    StatusPanelHelper.Send(StringResources.ReadFinish);
                }
                return model;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
            }
            return null;
        }

        public async Task<bool> Write(SntpModel model, MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                var service = instance?.Manager?.CurrentDriver?.Services?.SntpService;
                if (service == null || service is null || !service.IsSupported(instance.Manager))
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                bool isOk = await service.Write(instance.Manager, model);

                if (isOk)
                {
                    StatusPanelHelper.Send(StringResources.WriteFinish);
                }
                else
                {
                    StatusPanelHelper.Send(StringResources.WriteError);
                }
                // After the matching message is chosen, the driver's result is passed through
                // unchanged.
                return isOk;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.WriteError);
            }
            return false;
        }
        public async Task<bool> Sync(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.TimeSyncBegin);
            try
            {
                var service = instance?.Manager?.CurrentDriver?.Services?.SntpService;
                if (service == null || service is null || !service.IsSupported(instance.Manager))
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // Sync asks the driver to synchronise the meter's time, and no model is sent from
                // here.
                bool isOk = await service.Sync(instance.Manager);

                if (!isOk)
                {
                    StatusPanelHelper.Send(StringResources.TimeSyncError);
                    return false;
                }

                else
                {
                    StatusPanelHelper.Send(StringResources.TimeSyncOK);
                }
                return true;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.TimeSyncError);
            }
            return false;
        }
    }
}
