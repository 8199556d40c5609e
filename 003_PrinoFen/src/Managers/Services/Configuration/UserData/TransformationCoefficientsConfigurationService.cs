/*
 * Writes transformation coefficients through the current driver's service. After a successful
 * write it broadcasts the meter-applies-ratios flag on the strong-reference messenger. No
 * try/catch surrounds the driver call, so exceptions from it reach the caller.
 */
using CommunityToolkit.Mvvm.Messaging;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.UserData;

public class TransformationCoefficientsConfigurationService : TransformationCoefficientsService
{
    public async Task<bool> WriteTransformationCoefficientsValue(MeterManager instance, TransformationCoefficients value)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);

        // A null manager, driver or service anywhere in the chain is treated as unsupported.
        var service = instance.Manager?.CurrentDriver?.Services?.TransformationCoefficientsService;
        if (service == null)
        {
            StatusPanelHelper.Send(StringResources.UnsupportedError);
            return false;
        }

        var status = await service.Write(instance.Manager, value);
        if (!status)
        {
            StatusPanelHelper.Send(StringResources.WriteError);
            return false;
        }

        StatusPanelHelper.Send(StringResources.WriteFinish);

        // Sent only after a successful write, so listeners receive the flag value that was just
        // written.
        StrongReferenceMessenger.Default.Send(new ApplyTransformationRatiosByMeterChanged(value.ApplyTransformationRatiosByMeter.Value));

        return true;
    }
}
