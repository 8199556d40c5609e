using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

/// <summary>
/// Gateway timeout, type and connection status are data objects; a new type is applied by running
/// the script with that type's number in the gateway script table. Objects the meter lacks are
/// skipped.
/// </summary>
public class StemGatewayService : IGatewayService
{
    public async Task<GatewayModelWithStatus> Read(DlmsManager dlmsManager)
    {
        var result = new GatewayModelWithStatus();
        var timeoutObj = dlmsManager.Objects.GetObject<DlmsData<uint>>(SpodesObject.GatewayTimeout);
        if (timeoutObj != null)
        {
            if (!await timeoutObj.Value.Read(timeoutObj, dlmsManager, result.GatewayTimeout))
                return null;
        }
        var typeObj = dlmsManager.Objects.GetObject<DlmsData<GatewayType>>(SpodesObject.GatewayType);
        if (typeObj != null)
        {
            if (!await typeObj.Value.Read(typeObj, dlmsManager, result.GatewayType))
                return null;
        }
        var statusObj = dlmsManager.Objects.GetObject<DlmsData<GatewayConnectionStatus>>(SpodesObject.GatewayConnectionStatus);
        if (statusObj != null)
        {
            if (!await statusObj.Value.Read(statusObj, dlmsManager, result.GatewayConnectionStatus))
                return null;
        }
        return result;
    }

    /// <summary>
    /// The timeout is written before the type script runs, so the new configuration starts with it.
    /// </summary>
    public async Task<bool> Write(DlmsManager dlmsManager, GatewayModel model)
    {
        var timeoutObj = dlmsManager.Objects.GetObject<DlmsData<uint>>(SpodesObject.GatewayTimeout);
        if (timeoutObj != null)
        {
            if (!await timeoutObj.Value.WriteIfAvailable(timeoutObj, dlmsManager, model.GatewayTimeout))
                return false;
        }
        var scriptTable = dlmsManager.Objects.GetObject<DlmsScriptTable>(SpodesObject.GatewayTypeScriptTable);
        if (scriptTable != null && model.GatewayType.NeedWrite)
        {
            scriptTable.Activate.Parameter = (ushort)model.GatewayType.Value;
            if (!(await scriptTable.Execute(dlmsManager, scriptTable.Activate)).IsOk)
                return false;
        }
        return true;
    }
}
