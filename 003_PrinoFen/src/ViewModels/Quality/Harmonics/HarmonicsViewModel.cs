/*
 * Loads the current harmonic profile from the active meter and exposes it both as table rows and
 * as chart series. Read gets the profile through the service and passes it to Init. Init replaces
 * the observable Cells and Series so that bindings refresh. The axes are fixed configuration
 * created once per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Quality;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Quality;
using PrinoFen.ViewModels;
using LiveChartsCore;
using LiveChartsCore.Drawing;
using LiveChartsCore.Kernel;
using LiveChartsCore.Kernel.Sketches;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Painting;
using SkiaSharp;

namespace PrinoFen.ViewModels.Quality.Harmonics;

public partial class HarmonicsViewModel : ViewModelBase
{
    private readonly HarmonicsService _service = new();
    /// <summary>
    /// The generated Cells property raises change notification only when it is assigned. Init
    /// therefore builds a new list and assigns it, rather than changing the old list in place.
    /// </summary>
    [ObservableProperty] private List<HarmonicUnitCell> _cells;
    [ObservableProperty] public ISeries[] _series;

    public Axis[] YAxes { get; set; } =
    {
        new()
        {
            // Casts to int so ticks show whole numbers; for example, 7.9 is labelled 7.
            Labeler = value => ((int)value).ToString(),
            LabelsPaint = new SolidColorPaint(SKColor.Parse("#858585")),
            MinLimit = 0,
            MaxLimit = 17,
            LabelsRotation = 0,
            SeparatorsPaint = new SolidColorPaint(SKColor.Parse("#424242"))
        }
    };

    public Axis[] XAxes { get; set; } =
    {
        new()
        {
            Name = StringResources.HarmonicGraphName,
            NameTextSize = 12,
            NamePaint = new SolidColorPaint(SKColor.Parse("#858585")),
            LabelsPaint = new SolidColorPaint(SKColor.Parse("#858585")),
            TextSize = 10,
            SeparatorsPaint = new SolidColorPaint(SKColor.Parse("#424242")),
            MinStep = 5,
            ForceStepToMin = true,
            TicksPaint = new SolidColorPaint(SKColor.Parse("#424242")),
        }
    };

    /// <summary>
    /// Because this is async void, callers cannot await it, and exceptions from Update do not reach
    /// them. A missing meter or a null result leaves the current cells and series unchanged.
    /// </summary>
    public async void Read()
    {
        var meter = MeterManager.Instance;
        if (meter is null) return;
        var result = await _service.Update(meter);

        if (result is null) return;

        Init(result);
    }

    /// <summary>
    /// All four series share this mapping. X is the harmonic number and Y is the value; the index
    /// argument is ignored, so each point sits at its harmonic number rather than at its list
    /// position.
    /// </summary>
    private Coordinate Map(HarmonicChartUnit point, int arg2)
    {
        return new Coordinate(point.Number, point.Value);
    }

    public void Init(CurrentHarmonicProfile profile)
    {
        var cells = new List<HarmonicUnitCell>();
        // The summary row comes first in the table, ahead of the individual harmonics. It is not
        // plotted in the phase columns.
        cells.Add(new HarmonicUnitCell(profile.SummHarmonic));
        var harmonics = profile.Harmonics;
        var harmonicUnitCells = harmonics.Select(harmonic => new HarmonicUnitCell(harmonic));
        foreach (var harmonicUnitCell in harmonicUnitCells) cells.Add(harmonicUnitCell);
        Cells = cells;
        // Builds three phase column series and a step line of the limit table. The step line comes
        // from the static table, so it does not depend on the profile and also includes the key 0
        // entry.
        Series = new ISeries[]
        {
            new ColumnSeries<HarmonicChartUnit>
            {
                // Each phase series is built from the same harmonics, so the three columns line up
                // at every harmonic number.
                Values = harmonics.Select(harmonic => new HarmonicChartUnit(harmonic.Number, harmonic.PhaseA)).ToList(),
                Mapping = Map,
                Name = StringResources.HarmonicsPhaseAChart,
                Fill = new SolidColorPaint(SKColor.Parse("#FFCC33"))
            },
            new ColumnSeries<HarmonicChartUnit>
            {
                Values = harmonics.Select(harmonic => new HarmonicChartUnit(harmonic.Number, harmonic.PhaseB)).ToList(),
                Mapping = Map,
                Name = StringResources.HarmonicsPhaseBChart,
                Fill = new SolidColorPaint(SKColor.Parse("#39AC3D"))
            },
            new ColumnSeries<HarmonicChartUnit>
            {
                Values = harmonics.Select(harmonic => new HarmonicChartUnit(harmonic.Number, harmonic.PhaseC)).ToList(),
                Mapping = Map,
                Name = StringResources.HarmonicsPhaseCChart,
                Fill = new SolidColorPaint(SKColor.Parse("#E63A20")),
            },
            new StepLineSeries<HarmonicChartUnit>
            {
                GeometrySize = 0,
                Values = HarmonicUnitCell.GetDefaultChart(),
                Name = StringResources.HarmonicsGost,
                Mapping = Map,
            }
        };
    }
}
