/*
 * Read-only: returns an OtherNetworksParametersModel through a DlmsManager, with no write method.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.NetworkParameters;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IOtherNetworksParametersService
{
    Task<OtherNetworksParametersModel> Read(DlmsManager dlmsManager);
}
