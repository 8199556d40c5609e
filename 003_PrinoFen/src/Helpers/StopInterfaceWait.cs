namespace PrinoFen.Helpers
{
    /// <summary>
    /// Представляет для остановки прослушивания интерфейса
    /// </summary>
    public record StopInterfaceWait
    {
    }
}
