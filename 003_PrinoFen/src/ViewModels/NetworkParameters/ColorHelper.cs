/*
 * Supplies three shared brushes for phase A, B and C, each parsed once from a hex string when the
 * class is first used.
 */
using Avalonia.Media;

namespace PrinoFen.ViewModels.NetworkParameters;

public static class ColorHelper
{
    public static SolidColorBrush PhaseA
    {
        get;
    } = SolidColorBrush.Parse("#FFCC33");

    public static SolidColorBrush PhaseB
    {
        get;
    } = SolidColorBrush.Parse("#39AC3D");

    public static SolidColorBrush PhaseC
    {
        get;
    } = SolidColorBrush.Parse("#E63A20");
}
