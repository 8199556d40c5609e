/*
 * Reads and writes a LimiterSettingsModel, a type drawn from the Indication models namespace.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface ILimiterSettingsService
{
    Task<LimiterSettingsModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, LimiterSettingsModel model);
}
