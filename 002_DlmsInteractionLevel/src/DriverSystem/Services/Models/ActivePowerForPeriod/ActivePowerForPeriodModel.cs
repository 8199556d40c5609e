/*
 * Immutable record carrying one unsigned Period value, compared by value.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services.Models.ActivePowerForPeriod;

public record ActivePowerForPeriodModel(uint Period);
