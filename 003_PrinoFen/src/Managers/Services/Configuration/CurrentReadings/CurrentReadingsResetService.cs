/*
 * Runs two reset operations that the meter driver provides, one for current readings and one for
 * maximum power, and wraps each in the same status panel sequence. Both resolve the same driver
 * service, so a driver without it reports unsupported for either reset. A false result or any
 * exception reports a reset error.
 */
using System.Threading.Tasks;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.CurrentReadings;

public class CurrentReadingsResetService
{
    public async Task<bool> ResetCurrentReadings(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ResetBegin);
        
        try
        {
            // A null Manager also ends the chain here, so the driver call below is not reached
            // with a null Manager.
            var service = instance.Manager?.CurrentDriver?.Services?.CurrentReadingsResetService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            var result = await service.ResetCurrentReadings(instance.Manager);
            
            if (!result)
            {
                StatusPanelHelper.Send(StringResources.ResetError);
                return false;
            }
            
            StatusPanelHelper.Send(StringResources.ResetFinish);
            return true;
        }
        catch
        {
            StatusPanelHelper.Send(StringResources.ResetError);
            return false;
        }
    }
    
    /// <summary>
    /// Follows the same flow as ResetCurrentReadings and differs only in the driver method it
    /// calls. Status handling changed in one should be kept in step with the other.
    /// </summary>
    public async Task<bool> ResetMaxPower(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ResetBegin);
        
        try
        {
            var service = instance.Manager?.CurrentDriver?.Services?.CurrentReadingsResetService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            var result = await service.ResetMaxPower(instance.Manager);
            
            if (!result)
            {
                StatusPanelHelper.Send(StringResources.ResetError);
                return false;
            }
            
            StatusPanelHelper.Send(StringResources.ResetFinish);
            return true;
        }
        catch
        {
            StatusPanelHelper.Send(StringResources.ResetError);
            return false;
        }
    }
}
