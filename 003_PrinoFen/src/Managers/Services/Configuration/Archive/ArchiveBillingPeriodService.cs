/*
 * Reads and writes one date-time value held by a DLMS action schedule object on the connected
 * meter, and reports progress on the status panel. Both methods look up the schedule by casting
 * 707 to SpodesObject and finding it in the manager's object list. Both pass the same byte list, {
 * 4 }, to the transfer call. A missing object, a failed result or any exception becomes an error
 * message and a false or null result.
 */
using System.Linq;
using System.Threading.Tasks;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.Archive;

public class ArchiveBillingPeriodService
{
    public async Task<bool> WritePeriod(DlmsDateTime period, MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        
        try
        {
            var scheduler = instance.Manager.Objects.GetObject<DlmsActionSchedule>((SpodesObject)707);
            if (scheduler is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            // Replaces the whole execution-time array with this single entry before the write is
            // sent.
            scheduler.ExecutionTime.Value = new[] { period };
            
            var result = await scheduler.WriteValues(instance.Manager, new byte[] { 4 });
            if (!result.IsOk)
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

    public async Task<DlmsDateTime?> UpdatePeriod(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            var scheduler = instance.Manager.Objects.GetObject<DlmsActionSchedule>((SpodesObject)707);
            if (scheduler is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var result = await scheduler.UpdateValues(instance.Manager, new byte[] { 4 });
            
            if (!result.IsOk)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }

            StatusPanelHelper.Send(StringResources.ReadFinish);
            // Only the first execution time is returned. An empty array makes First throw, and the
            // catch below reports that as a read error and returns null.
            return scheduler?.ExecutionTime?.Value?.First();
        }
        catch
        {
            StatusPanelHelper.Send(StringResources.ReadError);
        }

        return null;
    }
}
