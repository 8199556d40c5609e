/*
 * Reads the meter's system data through the current driver's system-data service, posting begin,
 * finish or error messages to the status panel. A missing service, an exception or an empty read
 * all end with a null result.
 */
using System;
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services;
using Dlms.InteractionLevel.DriverSystem.Services.Models.SystemData;
using PrinoFen.Assets;
using PrinoFen.Helpers;

namespace PrinoFen.Managers.Services.SystemData;

public class SystemDataService
{
    public async Task<SystemDataModel> Update(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            // The chain is null-conditional from instance onward, so a null instance also ends in
            // the unsupported message.
            ISystemDataService service = instance?.Manager?.CurrentDriver?.Services?.SystemDataService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var systemData = await service.Read(instance.Manager);
            // A null read is returned as is after the error message, so this branch does not need
            // its own return.
            if (systemData is null)
                StatusPanelHelper.Send(StringResources.ReadError);
            else
                StatusPanelHelper.Send(StringResources.ReadFinish);
            
            return systemData;
        }
        catch (Exception e)
        {
            StatusPanelHelper.Send(StringResources.ReadError);
        }

        return null;
    }
}
