using Dlms.InteractionLevel.Extensions;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Power;

/// <summary>
/// Which supply powers the meter, one unsigned byte on the wire.
/// </summary>
public enum MeterPowerStateEnum : byte
{
    [LocalizedDescription(nameof(Resources.MeterPowerStateMainPowerOn), typeof(Resources))]
    MainPowerOn = 0,
    [LocalizedDescription(nameof(Resources.MeterPowerStateReservePowerOn), typeof(Resources))]
    ReservePowerOn = 1
}
