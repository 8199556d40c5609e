/*
 * Reads and writes an unsigned period stored in a DLMS data object whose identifier is given at
 * construction, so one class serves any such object. Both methods find the object in the manager's
 * object list and pass the same byte list, { 2 }, to the transfer call. A missing object, a failed
 * result or any exception becomes a status message and a false or null result.
 */
using System.Threading.Tasks;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.Archive;

public class BaseArchivePeriodService
{
    /// <summary>
    /// Identifies the DlmsData&lt;uint&gt; object this instance works on, and stays fixed for the
    /// lifetime of the service.
    /// </summary>
    private readonly SpodesObject _archiveObject;

    public BaseArchivePeriodService(SpodesObject archiveObject)
    {
        _archiveObject = archiveObject;
    }

    public async Task<bool> WritePeriod(uint period, MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        
        try
        {
            var periodObj = instance.Manager.Objects.GetObject<DlmsData<uint>>(_archiveObject);
            if (periodObj is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            // Sets the period on the object model. WriteValues then receives the object itself,
            // not the number.
            periodObj.Value.Value = period;
            
            var result = await periodObj.WriteValues(instance.Manager, new byte[] { 2 });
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

    public async Task<uint?> UpdatePeriod(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            var periodObj = instance.Manager.Objects.GetObject<DlmsData<uint>>(_archiveObject);
            if (periodObj is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            // A failed read and a missing object both return null, so callers can tell them apart
            // only by the status message each one sends.
            var result = await periodObj.UpdateValues(instance.Manager, new byte[] { 2 });
            
            if (!result.IsOk)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }

            StatusPanelHelper.Send(StringResources.ReadFinish);
            return periodObj.Value.Value;
        }
        catch
        {
            StatusPanelHelper.Send(StringResources.ReadError);
        }

        return null;
    }
}
