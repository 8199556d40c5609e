/*
 * Byte-backed gateway connection states, with alias names for values 2 and 3.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway
{
    public enum GatewayConnectionStatus : byte
    {
        NotActive = 0,
        Active = 1,
        ConfiguredForActivation = 2,
        ConfiguredForDeactivation = 3,
        /// <summary>
        /// Equals ConfiguredForActivation (2), so the two names are interchangeable.
        /// </summary>
        ConfigurationForActivation = ConfiguredForActivation,
        ConfigurationForDeactivation = ConfiguredForDeactivation
    }
}
