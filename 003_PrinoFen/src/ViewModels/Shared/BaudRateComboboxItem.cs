using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace PrinoFen.ViewModels.Shared;

public record BaudRateComboboxItem(BaudRate BaudRate, string Name)
{
    /// <summary>
    /// The title is the rate itself, e.g. "9600" for Baudrate9600.
    /// </summary>
    public BaudRateComboboxItem(BaudRate baudRate) : this(baudRate, baudRate.ToString()["Baudrate".Length..])
    {
    }
}
