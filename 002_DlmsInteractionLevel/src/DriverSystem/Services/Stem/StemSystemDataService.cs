/*
 * Reads battery voltage, meter power state and meter status into one SystemDataModel, looking up
 * each object and skipping any the lookup returns null for.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;
using Dlms.InteractionLevel.DriverSystem.Services.Models.SystemData;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemSystemDataService : ISystemDataService
{
    /// <summary>
    /// Each object found fills one model field, in the order battery voltage, power state, then
    /// status. The first failed read returns null and drops the values already read. Fields whose
    /// objects are absent keep the model's initial values.
    /// </summary>
    public async Task<SystemDataModel> Read(DlmsManager dlmsManager)
    {
        var systemDataModel = new SystemDataModel();
        var batteryVoltageObj = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.BatteryVoltage);
        if (batteryVoltageObj != null)
        {
            if (!await batteryVoltageObj.Read(dlmsManager, systemDataModel.BatteryVoltage))
                return null;
        }
        var powerStateObj = dlmsManager.Objects.GetObject<DlmsData<MeterPowerStateEnum>>(SpodesObject.MeterPowerState);
        if (powerStateObj != null)
        {
            if (!await powerStateObj.Value.Read(powerStateObj, dlmsManager, systemDataModel.MeterPowerState))
                return null;
        }
        var meterStatusObj = dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.MeterStatus);
        if (meterStatusObj != null)
        {
            if (!await meterStatusObj.Value.Read(meterStatusObj, dlmsManager, systemDataModel.MeterStatus))
                return null;
        }
        return systemDataModel;
    }
}
