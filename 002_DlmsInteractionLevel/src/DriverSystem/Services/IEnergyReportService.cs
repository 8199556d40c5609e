/*
 * Read-only: returns an EnergyReportModel through a DlmsManager, with no write counterpart.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Energy;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IEnergyReportService
{
    Task<EnergyReportModel> Read(DlmsManager dlmsManager);
}
