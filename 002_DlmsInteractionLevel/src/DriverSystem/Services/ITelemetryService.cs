using Dlms.InteractionLevel.DriverSystem.Services.Stem;

namespace Dlms.InteractionLevel.DriverSystem.Services;

/// <summary>
/// Read-only: returns a TelemetryResponse, a type from the Stem services namespace.
/// </summary>
public interface ITelemetryService
{
    Task<TelemetryResponse> Read(DlmsManager dlmsManager);
}
