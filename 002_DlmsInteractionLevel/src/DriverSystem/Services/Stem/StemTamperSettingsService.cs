/*
 * Reads and writes the tamper mode as a single TamperMode data object, which is skipped when the
 * lookup returns null.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemTamperSettingsService : ITamperSettingsService
{
    /// <summary>
    /// Returns the model with its initial mode when the object is absent, and returns null only
    /// when the read itself fails.
    /// </summary>
    public async Task<TamperSettingsModel> Read(DlmsManager dlmsManager)
    {
        var tamperSettingsModel = new TamperSettingsModel();
        var modeObj = dlmsManager.Objects.GetObject<DlmsData<TamperMode>>(SpodesObject.TamperMode);
        if (modeObj != null)
        {
            if (!await modeObj.Value.Read(modeObj, dlmsManager, tamperSettingsModel.Mode))
                return null;
        }
        return tamperSettingsModel;
    }

    public async Task<bool> Write(DlmsManager dlmsManager, TamperSettingsModel model)
    {
        var modeObj = dlmsManager.Objects.GetObject<DlmsData<TamperMode>>(SpodesObject.TamperMode);
        if (modeObj != null)
        {
            // A false result from WriteIfAvailable is passed on; when there is no object, Write
            // still returns true.
            if (!await modeObj.Value.WriteIfAvailable(modeObj, dlmsManager, model.Mode))
                return false;
        }
        return true;
    }

}
