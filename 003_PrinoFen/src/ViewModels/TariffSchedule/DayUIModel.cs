using Avalonia.Media;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// A day profile as shown in the editor and the calendar, with the colour its days get.
/// </summary>
public class DayUIModel
{
    private static readonly string[] _colors =
    [
        "#64b6f6", "#66bb6a", "#ffab91", "#bb68c9", "#ffee58", "#26a69a", "#ef524f", "#7a87cc", "#bcaaa4", "#cdcccd"
    ];

    public DayUIModel(int index)
    {
        DayModel = new DayModel(index);
        Color = SolidColorBrush.Parse(_colors[((index % _colors.Length) + _colors.Length) % _colors.Length]);
    }

    public DayModel DayModel { get; }

    public IBrush Color { get; }
}
