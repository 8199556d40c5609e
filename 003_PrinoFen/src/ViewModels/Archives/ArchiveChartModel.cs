/*
 * Builds column charts of archive rows, plus an overview chart whose shaded thumb selects which
 * slice of the main chart's X axis is shown. Update rebuilds the main series, a parallel set of
 * scrollbar series, one hidden Y axis per distinct unit and the legend units, charting only
 * profile elements listed in the model's bar-chart options. The visible X window lives in
 * ScrollableAxes and moves either through UpdateVisibleRange or by dragging the thumb. The pointer
 * commands share the _isDown flag, and ChartUpdated copies the axis limits back into the thumb.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Managers.Services.Archives;
using PrinoFen.Settings.ArchiveSettings;
using LiveChartsCore;
using LiveChartsCore.Defaults;
using LiveChartsCore.Kernel.Events;
using LiveChartsCore.Kernel.Sketches;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Drawing;
using LiveChartsCore.SkiaSharpView.Drawing.Geometries;
using LiveChartsCore.SkiaSharpView.Painting;
using SkiaSharp;

namespace PrinoFen.ViewModels.Archives;

public partial class ArchiveChartModel : ObservableObject
{
	/// <summary>
	/// Each hex string is parsed both as a Skia fill and as an Avalonia brush, so a series and its
	/// legend entry get the same colour.
	/// </summary>
	private static readonly string[] _colors =
	[
		"#ef524f", "#26a69a", "#bb68c9", "#7a87cc", "#64b6f6", "#ffab91", "#66bb6a", "#bcaaa4", "#cdcccd", "#63b6f8"
	];

	private readonly ObservableCollection<ObservablePoint> _values;
	/// <summary>
	/// Set by PointerDown and cleared by PointerUp; PointerMove drags the thumb only while it is
	/// true.
	/// </summary>
	private bool _isDown;

	public Axis[] ScrollableAxes { get; set; }
	public Axis[] InvisibleX { get; set; }
	public Axis[] InvisibleY { get; set; }
	public LiveChartsCore.Measure.Margin Margin { get; set; }
	public RectangularSection[] Thumbs { get; set; }

	[ObservableProperty]
	public bool _isVisible;

	[ObservableProperty]
	private ISeries[] _series;

	[ObservableProperty]
	public Axis[] _yAxes;

	[ObservableProperty]
	private ISeries[] _scrollbarSeries;

	[ObservableProperty]
	private List<ArchiveChartUnit> _units;

	public SpodesObject EventProfileObject { get; }

	public ArchiveChartModel(SpodesObject eventProfileObject)
	{
		EventProfileObject = eventProfileObject;
		ScrollableAxes = [new Axis()];
		InvisibleX = [new Axis { IsVisible = false }];
		InvisibleY = [new Axis { IsVisible = false }];
		Margin = new LiveChartsCore.Measure.Margin(50, LiveChartsCore.Measure.Margin.Auto, 20, LiveChartsCore.Measure.Margin.Auto);
		// Translucent grey section; its Xi and Xj mark the currently visible X range.
		Thumbs = [new RectangularSection { Fill = new SolidColorPaint(new SKColor(128, 128, 128, 60)) }];
		_series = [];
		_yAxes = [];
		_scrollbarSeries = [];
		_units = [];
	}

	public void Update(ArchiveModel model)
	{
		var units = new List<ArchiveChartUnit>();
		var series = new List<ISeries>();
		var scrollbarSeries = new List<ISeries>();
		var labels = new List<string>();

		// Returns before Series and Units are replaced, so the previous chart data stays in place
		// while hidden.
		if (model.ArchiveItems.Count == 0)
		{
			IsVisible = false;
			return;
		}

		// The first row decides which columns are charted, and later rows are read at the same
		// index i, so every row must share that element layout.
		var first = model.ArchiveItems.First();

		var allChartsTypes = model?.UIOptions?.BarCharts ?? [];
		
		// A unit's position in this list becomes the series' ScalesYAt, so series with the same
		// unit share one Y axis.
		var allUnits = first.ProfileElements
			.Where(profileElement => allChartsTypes.Contains(profileElement.SpodesObject))
			.Select(profileElement => profileElement.Value.Unit)
			.Distinct()
			.ToList();

		// One hidden axis per unit, each starting at zero.
		YAxes = allUnits
			.Select(unit => new Axis
			{
				IsVisible = false,
				MinLimit = 0,
			})
			.ToArray();

		var j = 0;
		for (var i = 0; i < first.ProfileElements.Count; i++)
		{
			if (allChartsTypes.Contains(first.ProfileElements[i].SpodesObject))
			{
				// j counts only charted elements, so colours follow chart order rather than
				// profile order. The palette has ten entries and repeats from the start after
				// the tenth charted element.
				var color = _colors[j % _colors.Length];
				var serie = new ColumnSeries<double>
				{
					Values = model.ArchiveItems.Select(d => d.ProfileElements[i].Value.DoubleValue).ToList(),
					Name = first.ProfileElements[i].SpodesObject.GetDescription(),
					DataPadding = new LiveChartsCore.Drawing.LvcPoint(0F, 1F),
					Padding = 1,
					Fill = new SolidColorPaint(SKColor.Parse(color)),
					ScalesYAt = allUnits.IndexOf(first.ProfileElements[i].Value.Unit),
				};

				// Carries the same values and colour as serie, without a name, for the overview
				// chart.
				var scrollableSerie = new ColumnSeries<double>
				{
					Values = model.ArchiveItems.Select(d => d.ProfileElements[i].Value.DoubleValue).ToList(),
					DataPadding = new LiveChartsCore.Drawing.LvcPoint(0F, 1F),
					Padding = 1,
					Fill = new SolidColorPaint(SKColor.Parse(color)),
					ScalesYAt = allUnits.IndexOf(first.ProfileElements[i].Value.Unit),
				};

				units.Add(new ArchiveChartUnit(
					serie,
					first.ProfileElements[i].SpodesObject,
					new SolidColorBrush(Color.Parse(color)),
					new ArchiveSettingsManager(EventProfileObject)));

				series.Add(serie);
				scrollbarSeries.Add(scrollableSerie);

				j++;
			}
		}

		labels = model.ArchiveItems.Select(item => item.Timestamp.ToString()).ToList();
		Series = series.ToArray();
		ScrollbarSeries = scrollbarSeries.ToArray();

		// The initial window shows category indices 0 to 12, with one label per archive row's
		// timestamp.
		ScrollableAxes.First().Labels = labels;
		ScrollableAxes.First().MinStep = 1;
		ScrollableAxes.First().MinLimit = 0;
		ScrollableAxes.First().MaxLimit = 12;
		ScrollableAxes.First().LabelsAlignment = LiveChartsCore.Drawing.Align.End;

		Units = units;
		// True whenever any bar-chart type is configured, even if none of them matched an element
		// in the first row.
		IsVisible = allChartsTypes.Length != 0;
	}

	public void UpdateVisibleRange(int value)
	{
		if (!IsVisible)
			return;

		var x = ScrollableAxes.First();
		// Centres a window of 12 steps on value, for example 20 gives 14 to 26, while 3 gives 0 to
		// 9 because only the lower bound is clamped.
		x.MinLimit = System.Math.Max(0, value - 6);
		x.MaxLimit = value + 6;
	}

	[RelayCommand]
	public void ChartUpdated(ChartCommandArgs args)
	{
		var chart = (ICartesianChartView)args.Chart;
		var x = chart.XAxes.First();
		var thumb = Thumbs[0];

		// Keeps the thumb aligned with the chart's current window after each update.
		thumb.Xi = x.MinLimit;
		thumb.Xj = x.MaxLimit;
	}

	[RelayCommand]
	public void PointerDown(PointerCommandArgs args)
	{
		_isDown = true;
	}

	[RelayCommand]
	public void PointerMove(PointerCommandArgs args)
	{
		if (!_isDown)
			return;

		var chart = (ICartesianChartView)args.Chart;
		// Converts the pointer position to data coordinates using the first X and Y axes.
		var p = chart.ScalePixelsToData(args.PointerPosition, 0, 0);
		var s = Thumbs[0];
		// The thumb keeps its width and is recentred on the pointer, so a thumb spanning 4 to 16
		// with the pointer at 30 becomes 24 to 36.
		var wdt = s.Xj - s.Xi;

		s.Xi = p.X - (wdt / 2);
		s.Xj = p.X + (wdt / 2);
		ScrollableAxes[0].MinLimit = s.Xi!;
		ScrollableAxes[0].MaxLimit = s.Xj!;
	}

	[RelayCommand]
	public void PointerUp(PointerCommandArgs args)
	{
		_isDown = false;
	}
}
