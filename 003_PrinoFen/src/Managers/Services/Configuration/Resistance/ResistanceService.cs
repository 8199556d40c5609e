/*
 * Reads and writes a meter's resistance model through the resistance service of the current
 * driver, and sends begin, finish, error or unsupported messages to the status panel around each
 * call. Failures and exceptions are turned into false or null, so neither method throws to its
 * caller.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Resistance;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.Resistance
{
    public class ResistanceService
    {
        public async Task<bool> Write(MeterManager instance, ResistanceModel model)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                // The null-conditional chain sends a missing manager, driver or service list to
                // the unsupported branch. A null instance instead throws and is reported as a
                // write error by the catch.
                var service = instance.Manager?.CurrentDriver?.Services?.ResistanceService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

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

        public async Task<ResistanceModel> Read(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.ResistanceService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                // Unlike the write path, a null model does not return early: only the chosen
                // message differs, and in both cases the driver's result is passed straight back.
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
    }
}
