/*
 * Writes a gateway model to the meter and reads it back together with its status, both through the
 * GatewayService of the current driver, with status panel messages around each call. A missing
 * service reports unsupported. A false write, a null read or any exception reports an error and
 * returns false or null.
 */
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.Gateway;

public class GatewayService
{
    public async Task<bool> Write(MeterManager instance, GatewayModel model)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        
        try
        {
            // A null Manager, driver or service set also makes this chain null and lands in the
            // unsupported branch.
            var service = instance.Manager?.CurrentDriver?.Services?.GatewayService;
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

    /// <summary>
    /// The read returns GatewayModelWithStatus, not the GatewayModel that Write accepts.
    /// </summary>
    public async Task<GatewayModelWithStatus?> Read(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            var service = instance.Manager?.CurrentDriver?.Services?.GatewayService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var result = await service.Read(instance.Manager);
            // Apart from an exception, a null result from the driver is the only sign that the
            // read failed.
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
