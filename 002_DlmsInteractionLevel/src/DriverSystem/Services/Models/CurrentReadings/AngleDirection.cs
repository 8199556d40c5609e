namespace Dlms.InteractionLevel.DriverSystem.Services.Models.CurrentReadings
{
    /// <summary>
    /// Направление вычисления угла сдвига фаз
    /// </summary>
    /// <param name="IsDefaultAngleDirection">true - по часовой, false - против часовой</param>
    public record AngleDirection(bool IsDefaultAngleDirection);
}
