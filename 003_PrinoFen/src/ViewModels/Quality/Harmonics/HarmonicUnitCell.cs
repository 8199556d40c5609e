/*
 * Turns one measured harmonic into table-ready text and holds the fixed per-harmonic limit values.
 * Each instance formats the three phase readings and takes its limit from the shared static table
 * by harmonic number, and the same table also feeds the default limit chart.
 */
using System.Collections.Generic;
using System.Linq;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Quality;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Quality.Harmonics;

public class HarmonicUnitCell
{
    /// <summary>
    /// Keyed by harmonic number. Key 0 is the summary row, shown with the THDS label, and there is
    /// no key 1, so only numbers 0 and 2 to 40 can become a cell.
    /// </summary>
    private static readonly Dictionary<int, double> _gost = new()
    {
        { 0, 12.0 },
        { 2, 3.0 },
        { 3, 7.5 },
        { 4, 1.5 },
        { 5, 9.0 },
        { 6, 0.75 },
        { 7, 7.5 },
        { 8, 0.75 },
        { 9, 2.25 },
        { 10, 0.75 },
        { 11, 5.25 },
        { 12, 0.3 },
        { 13, 4.5 },
        { 14, 0.3 },
        { 15, 0.45 },
        { 16, 0.3 },
        { 17, 3.0 },
        { 18, 0.3 },
        { 19, 2.25 },
        { 20, 0.3 },
        { 21, 0.3 },
        { 22, 0.3 },
        { 23, 2.25 },
        { 24, 0.3 },
        { 25, 2.25 },
        { 26, 0.3 },
        { 27, 0.3 },
        { 28, 0.3 },
        { 29, 2.25 },
        { 30, 0.3 },
        { 31, 2.25 },
        { 32, 0.3 },
        { 33, 0.3 },
        { 34, 0.3 },
        { 35, 2.25 },
        { 36, 0.3 },
        { 37, 2.25 },
        { 38, 0.3 },
        { 39, 0.3 },
        { 40, 0.3 },
    };

    public HarmonicUnitCell(Harmonic harmonic)
    {
        Number = harmonic.Number == 0 ? StringResources.THDS : harmonic.Number.ToString();
        PhaseA = harmonic.PhaseA.ToString("0.00");
        PhaseB = harmonic.PhaseB.ToString("0.00");
        PhaseC = harmonic.PhaseC.ToString("0.00");
        // The dictionary indexer throws KeyNotFoundException for a number missing from the table,
        // such as 1 or 41.
        Gost = _gost[harmonic.Number].ToString("0.00");
    }

    public string Number { get; }
    public string PhaseA { get; }
    public string PhaseB { get; }
    public string PhaseC { get; }
    public string Gost { get; }

    public static HarmonicChartUnit[] GetDefaultChart()
    {
        // Builds one chart point for each table entry, including key 0.
        return _gost.Select(gost => new HarmonicChartUnit(gost.Key, gost.Value)).ToArray();
    }
}
