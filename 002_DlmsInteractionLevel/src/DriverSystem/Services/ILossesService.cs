/*
 * Read-only: returns a LossesModel through a DlmsManager.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Losses;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface ILossesService
{
    Task<LossesModel> Read(DlmsManager dlmsManager);
}
