/*
 * Reads and writes an OtherLCDSettingsModel, from the Indication models namespace; Write returns a
 * bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IOtherLCDSettingsService
{
    Task<OtherLCDSettingsModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, OtherLCDSettingsModel model);
}
