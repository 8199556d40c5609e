/*
 * Reads and writes the string held in attribute 2 of the meter's metering-point data object, and
 * posts each phase to the status panel. Both methods look the object up in the connected manager's
 * object list and report unsupported when it is absent. A failed exchange or an exception inside
 * the try becomes false or null. Callers therefore check the return value instead of catching.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.UserData;

public class MeteringPointDataService
{
    public async Task<bool> Write(string value, MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.WriteBegin);
        try
        {
            var meterPointObj = instance.Manager.Objects.GetObject<DlmsData<string>>(SpodesObject.MeteringPointData);
            if (meterPointObj == null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return false;
            }

            // The new value is set on the local object before it is sent. After a failed write,
            // the local copy still holds the unsent value.
            meterPointObj.Value.Value = value;
            // Attribute index 2 is used here and is also the index Update reads back.
            var writeStatus = await meterPointObj.WriteValues(instance.Manager, 2);
            if (!writeStatus.IsOk)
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

    public async Task<string> Update(MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);
        try
        {
            var meterPointObj = instance.Manager.Objects.GetObject<DlmsData<string>>(SpodesObject.MeteringPointData);
            if (meterPointObj == null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var writeStatus = await meterPointObj.UpdateValues(instance.Manager, 2);
            if (!writeStatus.IsOk)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }

            StatusPanelHelper.Send(StringResources.ReadFinish);
            // Returns the value cached on the object after the refresh. A null from this method
            // can mean unsupported, a read error or an exception.
            return meterPointObj?.Value?.Value;
        }
        catch
        {
            StatusPanelHelper.Send(StringResources.ReadError);
            return null;
        }
    }
}
