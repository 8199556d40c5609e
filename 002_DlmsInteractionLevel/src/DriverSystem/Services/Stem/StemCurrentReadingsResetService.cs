/*
 * Resets a meter's current readings by running a script table, and resets the maximum-power
 * registers one at a time. Both methods look up objects through the manager's object list and send
 * their requests through the same manager. Each method returns false as soon as an object is
 * missing or the device reply is not OK.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemCurrentReadingsResetService : ICurrentReadingsResetService
{
    /// <summary>
    /// Order matters when a reset fails: ResetMaxPower stops at the first register that is absent
    /// or rejects the reset, so registers earlier in this list may already be reset when false
    /// comes back.
    /// </summary>
    private static readonly SpodesObject[] _maxPowerObjects =
    {
        SpodesObject.MaximumActivePowerPhaseA,
        SpodesObject.MaximumActivePowerPhaseB,
        SpodesObject.MaximumActivePowerPhaseC,
        SpodesObject.MaximumActivePowerAnyPhase,
    };
    
    public async Task<bool> ResetCurrentReadings(DlmsManager dlmsManager)
    {
        var scriptTable = dlmsManager.Objects.GetObject<DlmsScriptTable>(SpodesObject.CurrentReadingsResetTable);
        if (scriptTable == null)
        {
            return false;
        }
        // The parameter must be set on the Activate method before Execute sends the call, because
        // Execute takes only the method index.
        scriptTable.Activate.Parameter = 1;
        var result = await scriptTable.Execute(dlmsManager, scriptTable.Activate.Index);
        return result.IsOk;
    }

    public async Task<bool> ResetMaxPower(DlmsManager dlmsManager)
    {
        foreach (var obj in _maxPowerObjects)
        {
            var register = dlmsManager.Objects.GetObject<DlmsNumberRegister>(obj);
            if (register == null)
            {
                return false;
            }
            var result = await register.Execute(dlmsManager, register.Reset.Index);
            if (!result.IsOk)
            {
                return false;
            }
        }
        return true;
    }
}
