/*
 * Writes and reads IECModel settings through the IECService of the meter's current driver,
 * announcing the start and the outcome on the status panel. Each method resolves the service again
 * and treats its absence as unsupported. A false write, a null read or any exception becomes an
 * error message with false or null.
 */
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models.IEC;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.IEC;

public class IECService
{
    public async Task<bool> Write(MeterManager instance , IECModel model)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        
        try
        {
            // A null Manager or driver makes the whole chain null, so the write below runs only
            // when the service has been found.
            var service = instance.Manager?.CurrentDriver?.Services?.IECService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            var result = await service.Write(instance.Manager, model);
            if (!result)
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

    public async Task<IECModel?> Read(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            var service = instance.Manager?.CurrentDriver?.Services?.IECService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var result = await service.Read(instance.Manager);
            // A null model is reported as a read error. The read returns the same model type that
            // Write accepts.
            if (result is null)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }

            StatusPanelHelper.Send(StringResources.ReadFinish);
            
            return result;
        }
        catch
        {
            StatusPanelHelper.Send(StringResources.ReadError);
            return null;
        }
    }
}
