/*
 * Reads and writes an IndicationModel; Write takes the manager first and returns a bool.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IIndicationService
{
    Task<IndicationModel> Read(DlmsManager dlmsManager);

    Task<bool> Write(DlmsManager dlmsManager, IndicationModel model);
}
