/*
 * Reads the meter's current power-quality values through the active driver's quality-values
 * service and posts progress messages to the status panel. Every failure path posts an error
 * message and returns null, so callers only need a null check. Failures include a driver without
 * the service, an empty read or a thrown exception.
 */
using System;
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Quality;
using PrinoFen.Assets;
using PrinoFen.Helpers;

namespace PrinoFen.Managers.Services.Quality;

public class CurrentQualityService
{
    public async Task<CurrentQualityModel> Update(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            // The null-conditional chain turns a missing manager, driver or service set into the
            // unsupported case instead of an exception.
            IQualityValuesService service = instance.Manager?.CurrentDriver?.Services?.QualityValuesService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var model = await service.ReadCurrentQuality(instance.Manager);
            if (model is null)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }

            StatusPanelHelper.Send(StringResources.ReadFinish);
            return model;
        }
        catch (Exception e)
        {
            StatusPanelHelper.Send(StringResources.ReadError);
        }

        return null;
    }
}
