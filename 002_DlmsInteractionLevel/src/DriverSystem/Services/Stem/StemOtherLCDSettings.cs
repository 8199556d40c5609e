/*
 * Reads and writes the LCD mode held in the LCDMode data object, copying it into or out of
 * OtherLCDSettingsModel.Mode.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using System;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemOtherLCDSettings : IOtherLCDSettingsService
    {
        public async Task<OtherLCDSettingsModel?> Read(DlmsManager dlmsManager)
        {
            OtherLCDSettingsModel result = new OtherLCDSettingsModel();
            DlmsData<LcdSettings>? lcdSettings = dlmsManager.Objects.GetObject<DlmsData<LcdSettings>>(SpodesObject.LCDMode);
            if (lcdSettings != null)
            {
                // Null means the read failed; an absent object instead yields a model with Mode
                // left at its default.
                if (!await lcdSettings.Value.Read(lcdSettings, dlmsManager, result.Mode))
                {
                    return null;
                }
            }

            return result;
        }

        public async Task<bool> Write(DlmsManager dlmsManager, OtherLCDSettingsModel model)
        {
            DlmsData<LcdSettings>? lcdSettings = dlmsManager.Objects.GetObject<DlmsData<LcdSettings>>(SpodesObject.LCDMode);
            // An absent object makes Write report success with nothing written; only a failed
            // write returns false.
            if (lcdSettings != null)
            {
                if (!await lcdSettings.Value.WriteIfAvailable(lcdSettings, dlmsManager, model.Mode))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
