/*
 * Reads and writes a TheresholdsModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Theresholds;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface ITheresholdsService
{
    Task<TheresholdsModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, TheresholdsModel model);
}
