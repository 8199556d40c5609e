/*
 * Immutable point pairing an integer number with a double value.
 */
namespace PrinoFen.ViewModels.Quality.Harmonics;

public class HarmonicChartUnit
{
    public HarmonicChartUnit(int number, double value)
    {
        this.Number = number;
        this.Value = value;
    }

    public int Number { get; }
    public double Value { get; }
}
