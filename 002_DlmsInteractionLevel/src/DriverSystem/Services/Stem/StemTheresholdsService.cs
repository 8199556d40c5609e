/*
 * Reads and writes a fixed set of meter thresholds, from an export-permission flag to voltage,
 * current and asymmetry limits, each found in the manager's object list. Both methods visit the
 * same nine objects in the same order and skip any object the list lacks. Both stop at the first
 * failed read or write, returning null or false. Read hands each object one member of a fresh
 * model, and Write passes each model member to WriteIfAvailable.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Theresholds;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemTheresholdsService : ITheresholdsService
{
    public async Task<TheresholdsModel?> Read(DlmsManager dlmsManager)
    {
        // Each Read below receives one member of this model and returns only a success flag, so
        // any values read reach the result through those members.
        var result = new TheresholdsModel();

        // The flag object is read through its value's own Read, with the object itself passed back
        // in. The registers below are instead read through the register's Read.
        var commitPermissionActiveExport = dlmsManager.Objects.GetObject<DlmsData<bool>>(SpodesObject.CommitPermissionActiveExport);
        // An object absent from the list is skipped and its model member is left as constructed;
        // this does not fail the whole read.
        if (commitPermissionActiveExport != null)
        {
            // A failed read discards everything gathered so far and makes the whole method return
            // null.
            if (!await commitPermissionActiveExport.Value!.Read(commitPermissionActiveExport, dlmsManager, result.CommitPermissionActiveExport))
            {
                return null;
            }
        }

        var tgThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.TgThreshold);
        if (tgThreshold != null)
        {
            // Registers take the manager and their target member directly.
            if (!await tgThreshold.Read(dlmsManager, result.TgThreshold))
            {
                return null;
            }
        }

        var maxAmperageThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.MaxAmperageThreshold);
        if (maxAmperageThreshold != null)
        {
            if (!await maxAmperageThreshold.Read(dlmsManager, result.MaxAmperageThreshold))
            {
                return null;
            }
        }

        var matchedVoltage = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.MatchedVoltage);
        if (matchedVoltage != null)
        {
            if (!await matchedVoltage.Read(dlmsManager, result.MatchedVoltage))
            {
                return null;
            }
        }

        var lowVoltageThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LowVoltageThreshold);
        if (lowVoltageThreshold != null)
        {
            if (!await lowVoltageThreshold.Read(dlmsManager, result.LowVoltageThreshold))
            {
                return null;
            }
        }

        var highVoltageThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.HighVoltageThreshold);
        if (highVoltageThreshold != null)
        {
            if (!await highVoltageThreshold.Read(dlmsManager, result.HighVoltageThreshold))
            {
                return null;
            }
        }

        var abortVoltageThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.AbortVoltageThreshold);
        if (abortVoltageThreshold != null)
        {
            if (!await abortVoltageThreshold.Read(dlmsManager, result.AbortVoltageThreshold))
            {
                return null;
            }
        }

        // The two asymmetry thresholds follow the same optional pattern as the voltage thresholds
        // above. A missing one is skipped, and a failed one aborts.
        var zeroUnsimmetryThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ZeroUnsimmetryThreshold);
        if (zeroUnsimmetryThreshold != null)
        {
            if (!await zeroUnsimmetryThreshold.Read(dlmsManager, result.ZeroUnsimmetryThreshold))
            {
                return null;
            }
        }

        var reverseUnsimmetryThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ReverseUnsimmetryThreshold);
        if (reverseUnsimmetryThreshold != null)
        {
            if (!await reverseUnsimmetryThreshold.Read(dlmsManager, result.ReverseUnsimmetryThreshold))
            {
                return null;
            }
        }

        // Reaching here means every object that was present read successfully. If none of the nine
        // exists, the model is still returned with every member as constructed.
        return result;
    }

    public async Task<bool> Write(DlmsManager dlmsManager, TheresholdsModel model)
    {
        // Write uses the same objects and order as Read, and skips absent objects in the same way.
        var commitPermissionActiveExport = dlmsManager.Objects.GetObject<DlmsData<bool>>(SpodesObject.CommitPermissionActiveExport);
        if (commitPermissionActiveExport != null)
        {
            // A false return from WriteIfAvailable stops the sequence. Thresholds earlier in the
            // order stay written on the meter, and later ones are left untouched.
            if (!await commitPermissionActiveExport.Value!.WriteIfAvailable(commitPermissionActiveExport, dlmsManager, model.CommitPermissionActiveExport))
            {
                return false;
            }
        }

        var tgThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.TgThreshold);
        if (tgThreshold != null)
        {
            if (!await tgThreshold.WriteIfAvailable(dlmsManager, model.TgThreshold))
            {
                return false;
            }
        }

        var maxAmperageThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.MaxAmperageThreshold);
        if (maxAmperageThreshold != null)
        {
            if (!await maxAmperageThreshold.WriteIfAvailable(dlmsManager, model.MaxAmperageThreshold))
            {
                return false;
            }
        }

        var matchedVoltage = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.MatchedVoltage);
        if (matchedVoltage != null)
        {
            if (!await matchedVoltage.WriteIfAvailable(dlmsManager, model.MatchedVoltage))
            {
                return false;
            }
        }

        var lowVoltageThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LowVoltageThreshold);
        if (lowVoltageThreshold != null)
        {
            if (!await lowVoltageThreshold.WriteIfAvailable(dlmsManager, model.LowVoltageThreshold))
            {
                return false;
            }
        }

        var highVoltageThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.HighVoltageThreshold);
        if (highVoltageThreshold != null)
        {
            if (!await highVoltageThreshold.WriteIfAvailable(dlmsManager, model.HighVoltageThreshold))
            {
                return false;
            }
        }

        var abortVoltageThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.AbortVoltageThreshold);
        if (abortVoltageThreshold != null)
        {
            if (!await abortVoltageThreshold.WriteIfAvailable(dlmsManager, model.AbortVoltageThreshold))
            {
                return false;
            }
        }

        var zeroUnsimmetryThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ZeroUnsimmetryThreshold);
        if (zeroUnsimmetryThreshold != null)
        {
            if (!await zeroUnsimmetryThreshold.WriteIfAvailable(dlmsManager, model.ZeroUnsimmetryThreshold))
            {
                return false;
            }
        }

        var reverseUnsimmetryThreshold = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ReverseUnsimmetryThreshold);
        if (reverseUnsimmetryThreshold != null)
        {
            if (!await reverseUnsimmetryThreshold.WriteIfAvailable(dlmsManager, model.ReverseUnsimmetryThreshold))
            {
                return false;
            }
        }

        // True also results when none of the nine objects exists, because no write is attempted.
        return true;
    }
}
