/*
 * Reads transformation coefficients through the current driver's service. If the manager, driver
 * or service is missing, it reports UnsupportedError and returns null. Otherwise it returns the
 * service's result, null included.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.Assets;
using PrinoFen.Helpers;

namespace PrinoFen.Managers.Services;

public class TransformationCoefficientsService
{
    public async Task<TransformationCoefficients?> UpdateTransformationCoefficientsValue(MeterManager instance)
    {
        var service = instance.Manager?.CurrentDriver?.Services?.TransformationCoefficientsService;

        if (service == null)
        {
            StatusPanelHelper.Send(StringResources.UnsupportedError);
            return null;
        }

        return await service.Read(instance.Manager);
    }
}
