using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.ActivePowerForPeriod;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

/// <summary>
/// The averaging period of the active power is the period attribute (8) of a demand register, in
/// seconds. Without that object Read returns null and Write returns false.
/// </summary>
public class StemActivePowerForPeriodService : IActivePowerForPeriodService
{
    public async Task<ActivePowerForPeriodModel> Read(DlmsManager dlmsManager)
    {
        var register = dlmsManager.Objects.GetObject<DlmsDemandRegister>(SpodesObject.ActivePowerForPeriod);
        if (register == null)
            return null;
        if (!(await register.UpdateValue(dlmsManager, register.Period.Index)).IsOk)
            return null;
        return new ActivePowerForPeriodModel(register.Period.Value);
    }

    public async Task<bool> Write(DlmsManager dlmsManager, ActivePowerForPeriodModel model)
    {
        var register = dlmsManager.Objects.GetObject<DlmsDemandRegister>(SpodesObject.ActivePowerForPeriod);
        if (register == null)
            return false;
        register.Period.Value = model.Period;
        return (await register.WriteValue(dlmsManager, register.Period.Index)).IsOk;
    }
}
