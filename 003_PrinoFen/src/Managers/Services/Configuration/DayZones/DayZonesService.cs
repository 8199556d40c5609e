/*
 * Reads and writes the day zone model through the DayZoneService of the meter's current driver,
 * with status panel messages around each call. A missing service gives an unsupported message. A
 * null read, a false write or any exception gives an error message. The result is then null or
 * false.
 */
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models.DayZones;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.DayZones;

public class DayZonesService
{
    public async Task<DayZoneModel?> Update(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            // A null anywhere in the chain, including Manager, ends as unsupported.
            var service = instance.Manager?.CurrentDriver?.Services?.DayZoneService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            // A null model from the driver is a read failure, not an empty configuration.
            var result = await service.Read(instance.Manager);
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

    public async Task<bool> Write(MeterManager instance, DayZoneModel model)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        
        try
        {
            var service = instance.Manager?.CurrentDriver?.Services?.DayZoneService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            // Unlike the other driver writes in these services, this one takes the model first and
            // the manager second.
            var result = await service.Write(model , instance.Manager);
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
}
