/*
 * Plots three-phase voltage, three-phase current, three power lines and a cos line over time,
 * using ten line series that each read from a public observable collection. Update takes a batch
 * of telemetry items, sorts it by timestamp and sends each item newer than the last one plotted to
 * the UI thread. There, one point is appended to all ten collections and the X window of the four
 * charts is moved to fit the points. The oldest point is then dropped once there are more than 30.
 * The _lastDate field is shared across calls and only moves forward. Each visibility property
 * drives the IsVisible flag of one series.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Avalonia.Threading;

using CommunityToolkit.Mvvm.ComponentModel;

using Dlms.InteractionLevel.DriverSystem.Services.Stem;

using PrinoFen.Assets;

using LiveChartsCore;
using LiveChartsCore.Kernel;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Painting;

using SkiaSharp;

namespace PrinoFen.ViewModels.Telemetry;

public partial class TelemetryViewCharts : ObservableObject
{

    [ObservableProperty]
    private ISeries[] _voltageSeries;

    [ObservableProperty]
    private ISeries[] _amperageSeries;

    [ObservableProperty]
    private ISeries[] _powerSeries;

    [ObservableProperty]
    private ISeries[] _cosSeries;
    
    /// <summary>
    /// Holds the timestamp of the newest point plotted; it starts at tick 0, so in the first batch
    /// every item with a later timestamp passes the strictly-greater test in Update.
    /// </summary>
    private DateTime _lastDate = new DateTime(0);

    #region Series

    /// <summary>
    /// The collection set here is replaced by the matching public collection in the constructor;
    /// Mapping plots DateTime ticks on X and Value on Y, which is why the X axes work in ticks.
    /// </summary>
    private readonly LineSeries<MeasureModel>  _uaSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };
    private readonly LineSeries<MeasureModel>  _ubSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };
    private readonly LineSeries<MeasureModel>  _ucSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };
    
    private readonly LineSeries<MeasureModel>  _iaSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };
    private readonly LineSeries<MeasureModel>  _ibSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };
    private readonly LineSeries<MeasureModel>  _icSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };
    
    private readonly LineSeries<MeasureModel>  _activePowerSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };
    private readonly LineSeries<MeasureModel>  _reactivePowerSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };
    private readonly LineSeries<MeasureModel>  _fullPowerSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };

    private readonly LineSeries<MeasureModel>  _cosValueSeries = new() { Values = new ObservableCollection<MeasureModel>(), Mapping = (point, _) => new Coordinate(point.DateTime.Ticks, point.Value) };

    #endregion
    
    public TelemetryViewCharts()
    {
        // Each series plots its bound collection, so the points added to the collections appear
        // in the charts.
        InitSeries(_uaSeries, ChartValuesVoltageA, StringResources.TelemetryLineSeriesUaTitle);
        InitSeries(_ubSeries, ChartValuesVoltageB, StringResources.TelemetryLineSeriesUbTitle);
        InitSeries(_ucSeries, ChartValuesVoltageC, StringResources.TelemetryLineSeriesUcTitle);
        InitSeries(_iaSeries, ChartValuesAmperageA, StringResources.TelemetryLineSeriesIaTitle);
        InitSeries(_ibSeries, ChartValuesAmperageB, StringResources.TelemetryLineSeriesIbTitle);
        InitSeries(_icSeries, ChartValuesAmperageC, StringResources.TelemetryLineSeriesIcTitle);
        InitSeries(_activePowerSeries, ChartValuesActivePower, StringResources.TelemetryLineSeriesPTitle);
        InitSeries(_reactivePowerSeries, ChartValuesReactivePower, StringResources.TelemetryLineSeriesQTitle);
        InitSeries(_fullPowerSeries, ChartValuesPower, StringResources.TelemetryLineSeriesSTitle);
        InitSeries(_cosValueSeries, ChartValuesCos, StringResources.TelemetryLineSeriesCosTitle);

        VoltageSeries = [_uaSeries, _ubSeries, _ucSeries];
        AmperageSeries = [_iaSeries, _ibSeries, _icSeries];
        PowerSeries = [_activePowerSeries, _reactivePowerSeries, _fullPowerSeries];
        CosSeries = [_cosValueSeries];

        YVoltageAxes = [new Axis()];
        YAmperageAxes = [new Axis()];
        YPowerAxes = [new Axis()];
        YCosAxes = [new Axis()];

        // Assigning through the properties rather than the fields also sets each series'
        // IsVisible, so all ten series start shown.
        VoltageASeriesVisibility = VoltageBSeriesVisibility = VoltageCSeriesVisibility = true;
        AmperageASeriesVisibility = AmperageBSeriesVisibility = AmperageCSeriesVisibility = true;
        ActivePowerSeriesVisibility = ReactivePowerSeriesVisibility = PowerVisibility = CosVisibility = true;
    }

    /// <summary>
    /// A GeometrySize of 0 draws no point markers and a null Fill leaves no shaded area under the
    /// line, so only the line itself is drawn.
    /// </summary>
    private static void InitSeries(LineSeries<MeasureModel> series, ObservableCollection<MeasureModel> values, string name)
    {
        series.Values = values;
        series.Name = name;
        series.GeometrySize = 0;
        series.Fill = null;
    }

    #region Charts Collections

    public ObservableCollection<MeasureModel> ChartValuesVoltageA { get; } = new();
    public ObservableCollection<MeasureModel> ChartValuesVoltageB { get; } = new();
    public ObservableCollection<MeasureModel> ChartValuesVoltageC { get; } = new();
    
    public ObservableCollection<MeasureModel> ChartValuesAmperageA { get; } = new();
    public ObservableCollection<MeasureModel> ChartValuesAmperageB { get; } = new();
    public ObservableCollection<MeasureModel> ChartValuesAmperageC { get; } = new();
    
    public ObservableCollection<MeasureModel> ChartValuesActivePower{ get; } = new();
    public ObservableCollection<MeasureModel> ChartValuesReactivePower { get; } = new();
    public ObservableCollection<MeasureModel> ChartValuesPower { get; } = new();

    public ObservableCollection<MeasureModel> ChartValuesCos { get; } = new();
    #endregion

    #region X Axises

    public Axis[] XVoltageAxes { get; } = CreateXAxis();
    public Axis[] XAmperageAxes { get; } = CreateXAxis();
    public Axis[] XPowerAxes { get; } = CreateXAxis();
    public Axis[] XCosAxes { get; } = CreateXAxis();

    /// <summary>
    /// Called once per X axis property, so each chart gets its own Axis instance whose limits can
    /// be set separately; widths and steps are in ticks to match the series mapping, one hour per
    /// unit and no separator or zoom step finer than one second.
    /// </summary>
    private static Axis[] CreateXAxis() => new[]
    {
        new Axis
        {
            UnitWidth = new TimeSpan(1, 0, 0).Ticks,
            Labeler = value => LabelerX(LiveCharts.AsDate(value)),
            MinStep = new TimeSpan(0, 0, 1).Ticks,
            ShowSeparatorLines = true,
            IsVisible = true,
            SeparatorsPaint = new SolidColorPaint(SKColors.LightGray),
            MinZoomDelta = new TimeSpan(0, 0, 1).Ticks
        }
    };

    /// <summary>
    /// Builds a new array on every read from the first axis of each of the four charts, so
    /// SetAxisLimits can give them all the same window.
    /// </summary>
    private Axis[] _xAxises => new[]
    {
        XVoltageAxes[0],
        XAmperageAxes[0],
        XCosAxes[0],
        XPowerAxes[0]
    };
    #endregion
    #region Y Axises
    public Axis[] YVoltageAxes { get; set; }
    
    public Axis[] YAmperageAxes { get; set; }
    
    public Axis[] YPowerAxes { get; set; }
    
    public Axis[] YCosAxes { get; set; }

    /// <summary>
    /// The Y axis arrays have setters and can be replaced, so the flattened list is rebuilt from
    /// the current arrays on every read.
    /// </summary>
    private Axis[] _yAxises => new List<Axis[]>()
    {
        YVoltageAxes,
        YAmperageAxes,
        YPowerAxes,
        YCosAxes
    }.SelectMany(x => x).ToArray();

    #endregion

    static string LabelerX(DateTime dateTime)
    {
        // The date part is dropped, so points on different days that share a time of day get the
        // same label.
        return dateTime.ToString("HH:mm:ss");
    }
    public bool VoltageASeriesVisibility
    {
        get => _voltageASeriesVisibility;
        set
        {
            // SetProperty raises a change only when the value differs, but the series flag is
            // assigned on every set; the other nine visibility properties follow the same pattern.
            SetProperty(ref _voltageASeriesVisibility, value);
            _uaSeries.IsVisible = value;
        }
    }

    public bool VoltageBSeriesVisibility
    {
        get => _voltageBSeriesVisibility;
        set
        {
            SetProperty(ref _voltageBSeriesVisibility, value);
            _ubSeries.IsVisible = value;
        }
    }

    public bool VoltageCSeriesVisibility
    {
        get => _voltageCSeriesVisibility;
        set
        {
            SetProperty(ref _voltageCSeriesVisibility, value);
            _ucSeries.IsVisible = value;
        }
    }

    public bool AmperageASeriesVisibility
    {
        get => _amperageASeriesVisibility;
        set
        {
            SetProperty(ref _amperageASeriesVisibility, value);
            _iaSeries.IsVisible = value;
        }
    }

    public bool AmperageBSeriesVisibility
    {
        get => _amperageBSeriesVisibility;
        set
        {
            SetProperty(ref _amperageBSeriesVisibility, value);
            _ibSeries.IsVisible = value;
        }
    }

    public bool AmperageCSeriesVisibility
    {
        get => _amperageCSeriesVisibility;
        set
        {
            SetProperty(ref _amperageCSeriesVisibility, value);
            _icSeries.IsVisible = value;
        }
    }

    public bool ActivePowerSeriesVisibility
    {
        get => _activePowerSeriesVisibility;
        set
        {
            SetProperty(ref _activePowerSeriesVisibility, value);
            _activePowerSeries.IsVisible = value;
        }
    }
    public bool ReactivePowerSeriesVisibility
    {
        get => _reactivePowerSeriesVisibility;
        set
        {
            SetProperty(ref _reactivePowerSeriesVisibility, value);
            _reactivePowerSeries.IsVisible = value;
        }
    }

    public bool PowerVisibility
    {
        get => _powerSeriesVisibility;
        set
        {
            SetProperty(ref _powerSeriesVisibility, value);
            _fullPowerSeries.IsVisible = value;
        }
    }

    public bool CosVisibility
    {
        get => _cosSeriesVisibility;
        set
        {
            SetProperty(ref _cosSeriesVisibility, value);
            _cosValueSeries.IsVisible = value;
        }
    }


    private bool _voltageASeriesVisibility;
    private bool _voltageBSeriesVisibility;
    private bool _voltageCSeriesVisibility;

    private bool _amperageASeriesVisibility;
    private bool _amperageBSeriesVisibility;
    private bool _amperageCSeriesVisibility;
    
    private bool _activePowerSeriesVisibility;
    private bool _reactivePowerSeriesVisibility;
    private bool _powerSeriesVisibility;
    private bool _cosSeriesVisibility;

    /// <summary>
    /// Only the points are removed: _lastDate and the X axis limits keep their values, so a later
    /// Update still skips items at or before the last plotted timestamp.
    /// </summary>
    public void ClearChart()
    {
        ChartValuesVoltageA.Clear();
        ChartValuesVoltageB.Clear();
        ChartValuesVoltageC.Clear();
        
        ChartValuesAmperageA.Clear();
        ChartValuesAmperageB.Clear();
        ChartValuesAmperageC.Clear();
        
        ChartValuesActivePower.Clear();
        ChartValuesReactivePower.Clear();
        ChartValuesPower.Clear();
        
        ChartValuesCos.Clear();
    }

    /// <summary>
    /// Setting MaxLimit to null lets each Y axis size its top to the data again; the Y MinLimit and
    /// all X limits are left untouched.
    /// </summary>
    public void ResetZoom()
    {
        foreach (var t in _yAxises) t.MaxLimit = null;
        
    }

    /// <summary>
    /// The unit text is taken from phase A voltage, phase A current and active power of the given
    /// item; when one of those is null, an empty string fills the placeholder. The cos axis title
    /// is not set here.
    /// </summary>
    private void UpdateAxesTitles(TelemetryItem item)
    {
        foreach (var t in YVoltageAxes)
        {
            t.Name = string.Format(StringResources.YVoltageAxesTitle, item.VoltageA?.GetUnitDescription() ?? string.Empty);
        }

        foreach (var t in YAmperageAxes)
        {
            t.Name = string.Format(StringResources.YAmperageAxesTitle, item.AmperageA?.GetUnitDescription() ?? string.Empty);
        }

        foreach (var t in YPowerAxes)
        {
            t.Name = string.Format(StringResources.YPowerAxesTitle, item.ActivePower?.GetUnitDescription() ?? string.Empty);
        }
    }
    /// <summary>
    /// Titles come from the first item in the list as given, before sorting.
    /// </summary>
    public async Task Update(List<TelemetryItem> modelFromDevice)
    {
        // An empty batch returns without changing titles, points or _lastDate.
        if (!modelFromDevice.Any()) return;
        UpdateAxesTitles(modelFromDevice.First());
        // Sorting ascending makes _lastDate grow through the loop. Equal timestamps keep their
        // input order, and only the first of them passes the strict test below. Example: with
        // _lastDate at 10:00:05 and items at 10:00:03, 10:00:06, 10:00:06 and 10:00:07, only the
        // first 10:00:06 and the 10:00:07 items are plotted.
        var unitsToAdd = modelFromDevice.OrderBy(record => record.TimeStamp.ToSystemDateTime()).ToArray();
        for (int i = 0; i < unitsToAdd.Length; i++)
        {
            var unit = unitsToAdd[i];
            if (unit.TimeStamp.ToSystemDateTime() > _lastDate)
            {
                // _lastDate moves on the calling thread before the point is dispatched, and each
                // dispatch is awaited, so points reach the UI thread one at a time in timestamp
                // order.
                _lastDate = unit.TimeStamp.ToSystemDateTime();
                await Dispatcher.UIThread.InvokeAsync(() => AddPointToChart(unit));
            }
        }
    }

    /// <summary>
    /// Runs on the UI thread, since the collections are bound to the charts; a missing measurement
    /// is plotted as 0 so that all ten collections stay the same length.
    /// </summary>
    private void AddPointToChart(TelemetryItem model)
    {
        ChartValuesVoltageA.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.VoltageA?.DoubleValue ?? 0));
        ChartValuesVoltageB.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.VoltageB?.DoubleValue ?? 0));
        ChartValuesVoltageC.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.VoltageC?.DoubleValue ?? 0));
        
        ChartValuesAmperageA.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.AmperageA?.DoubleValue ?? 0));
        ChartValuesAmperageB.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.AmperageB?.DoubleValue ?? 0));
        ChartValuesAmperageC.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.AmperageC?.DoubleValue ?? 0));
        
        ChartValuesActivePower.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.ActivePower?.DoubleValue ?? 0));
        ChartValuesReactivePower.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.ReactivePower?.DoubleValue ?? 0));
        ChartValuesPower.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.Power?.DoubleValue ?? 0));
        
        ChartValuesCos.Add(new MeasureModel(model.TimeStamp.ToSystemDateTime(), model.PowerCoefficent?.DoubleValue ?? 0));

        // Limits are set from the collections as they stand before trimming, so with 31 points the
        // window still starts at the point removed just below.
        SetAxisLimits();

        // Only the phase A voltage count is checked; this relies on every add and remove touching
        // all ten collections together, which keeps their counts equal. Each collection holds at
        // most 30 points after this step.
        if (ChartValuesVoltageA.Count > 30)
        {
            ChartValuesVoltageA.RemoveAt(0);
            ChartValuesVoltageB.RemoveAt(0);
            ChartValuesVoltageC.RemoveAt(0);
            
            ChartValuesAmperageA.RemoveAt(0);
            ChartValuesAmperageB.RemoveAt(0);
            ChartValuesAmperageC.RemoveAt(0);
            
            ChartValuesReactivePower.RemoveAt(0);
            ChartValuesPower.RemoveAt(0);
            ChartValuesActivePower.RemoveAt(0);
            
            ChartValuesCos.RemoveAt(0);
        }
    }

    /// <summary>
    /// Points are appended in strictly increasing time, so First is the oldest and Last the newest.
    /// The window is padded by one tick on each side; a single point at tick T gives the limits T-1
    /// to T+1. All four X axes get the same window, and an empty collection leaves the limits as
    /// they were.
    /// </summary>
    private void SetAxisLimits()
    {
        if (ChartValuesVoltageA.Count > 0)
        {
            var max = ChartValuesVoltageA.Last().DateTime.Ticks + 1;
            var min = ChartValuesVoltageA.First().DateTime.Ticks - 1;
            foreach (var t in _xAxises)
            {
                t.MinLimit = min;
                t.MaxLimit = max;
            }
        }
    }
}
