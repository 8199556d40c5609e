/*
 * Service response carrying a single byte for the impulse output state.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput;

public class ImpulseOutputModel : BaseServiceResponse
{
    public byte ImpulseOutputState { get; set; }
}
