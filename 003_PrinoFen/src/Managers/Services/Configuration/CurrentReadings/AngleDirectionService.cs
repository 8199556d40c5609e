/*
 * Wraps the current driver's angle direction service so the UI can write or read that setting
 * while showing progress on the status panel. Each call posts a begin message, finds the driver
 * service through a null-tolerant chain on the meter manager, and reports unsupported if no
 * service is found. Write turns the outcome into true or false; Read returns the driver's model or
 * null. Exceptions raised inside the try are reported as errors, not passed to the caller.
 */
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models.CurrentReadings;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.CurrentReadings;

/// <summary>
/// Reads and writes the angle direction setting through the driver's service.
/// </summary>
public class AngleDirectionService
{
    /// <summary>
    /// Returns true only when the driver reports success; each failing path posts one error message
    /// and returns false.
    /// </summary>
    public async Task<bool> Write(MeterManager instance, AngleDirection model)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        
        try
        {
            // A missing manager, driver or service set gives null instead of throwing, so it
            // reaches the unsupported branch.
            var service = instance.Manager?.CurrentDriver?.Services?.AngleDirectionService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            // A false result and a thrown exception both show up as the same write error.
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
    
    /// <summary>
    /// Null covers unsupported, failed and throwing reads.
    /// </summary>
    public async Task<AngleDirection?> Read(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            var service = instance.Manager?.CurrentDriver?.Services?.AngleDirectionService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var result = await service.Read(instance.Manager);
            // A null from the driver counts as a read error, not as unsupported.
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
            // The untyped catch handles every exception from the lookup or the driver read.
            StatusPanelHelper.Send(StringResources.ReadError);
            return null;
        }
    }
}
