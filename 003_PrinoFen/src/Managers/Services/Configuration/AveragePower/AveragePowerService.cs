/*
 * Writes and reads the active-power-for-period settings by delegating to the service that the
 * current meter driver provides. Each call is wrapped in status panel messages. Both methods
 * follow the same path: announce the start, resolve the driver service, call it, then report
 * unsupported, error or finish. Any exception is reported as an error.
 */
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models.ActivePowerForPeriod;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.AveragePower;

public class AveragePowerService
{
    public async Task<bool> Write(MeterManager instance, ActivePowerForPeriodModel model)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        
        try
        {
            // Every link in the chain is null-conditional. A missing manager, driver, service set
            // or service all end as unsupported, so the call below is never reached with a null
            // Manager.
            var service = instance.Manager?.CurrentDriver?.Services?.ActivePowerForPeriodService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            var result = await service.Write(instance.Manager , model);
            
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
    
    public async Task<ActivePowerForPeriodModel?> Read(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            var service = instance.Manager?.CurrentDriver?.Services?.ActivePowerForPeriodService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var result = await service.Read(instance.Manager);
            // A null model from the driver counts as a read failure.
            if (result == null)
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
