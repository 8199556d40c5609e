/*
 * Feeds a scatter chart of events, with time in ticks on X and one integer row per distinct event
 * profile on Y. Update must run with the events before anything else. It rebuilds the
 * profile-to-title map and the ordered profile array, which both the Y labeler and the point
 * mapping read, clears the X zoom and sets the chart height. UpdateVisibleRange then narrows X to
 * a two-minute window around one event and moves the selection flag to that event.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Extensions;
using LiveChartsCore;
using LiveChartsCore.Drawing;
using LiveChartsCore.Kernel;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Drawing;
using LiveChartsCore.SkiaSharpView.Drawing.Geometries;
using LiveChartsCore.SkiaSharpView.Painting;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.ViewModels.EventProfiles
{
    public partial class EventProfilesChartModel : ObservableObject
    {
        [ObservableProperty] private double _height;

        private EventItemModel? _lastSelected;

        [ObservableProperty] public Axis[] _yAxes;
        public Axis[] XAxes { get; }

        private Dictionary<SpodesObject, string> _titles;
        private SpodesObject[] _availabeEventProfiles;
        [ObservableProperty] public ISeries[] _series;

        public EventProfilesChartModel()
        {
            XAxes = [new Axis
            {
                // All X values are DateTime ticks, so the hour unit, the one-minute minimum step
                // and the one-minute zoom floor are expressed in ticks too.
                UnitWidth = TimeSpan.FromHours(1).Ticks,
                Labeler = (value) => LabelerX(value.AsDate()),
                MinStep = TimeSpan.FromMinutes(1).Ticks,
                ShowSeparatorLines = true,
                IsVisible = true,
                SeparatorsPaint = new SolidColorPaint(SKColors.LightGray),
                MinZoomDelta = TimeSpan.FromMinutes(1).Ticks
            }];

            _yAxes = [new Axis()];
            _titles = [];
            _availabeEventProfiles = [];
            // The series starts with no values until Update replaces it.
            _series = [new ScatterSeries<EventItemModel>()];

        }

        public void UpdateVisibleRange(EventItemModel? value)
        {


            if (value == null)
            {
                return;
            }

            // The window is one minute on each side of the event: an event at 12:00:00 shows
            // 11:59:00 to 12:01:00.
            Axis xaxe = XAxes.First();
            xaxe.MinLimit = value.DateTime.AddMinutes(-1).Ticks;
            xaxe = XAxes.First();
            xaxe.MaxLimit = value.DateTime.AddMinutes(1).Ticks;

            // Clearing the previous event first keeps at most one event flagged as selected.
            if (_lastSelected != null)
            {
                _lastSelected.IsSelected = false;
            }

            value.IsSelected = true;
            _lastSelected = value;


        }

        /// <summary>
        /// Rebuilds the chart from the events: one Y row per event profile, in order of first
        /// appearance, and one point per event. The X range is reset to show all events.
        /// </summary>
        public void Update(IEnumerable<EventItemModel> items)
        {
            var events = items.ToList();
            // The title comes from the first event of each profile, so later events with another
            // title for the same profile are ignored.
            _titles = events
                .GroupBy(item => item.EventProfile)
                .ToDictionary(group => group.Key, group => group.First().EventProfileTitle);
            // A profile's position in this array is its Y row, used by both Map and LabelerY.
            _availabeEventProfiles = _titles.Keys.ToArray();
            // Dropped because the previous selection belongs to the old event list.
            _lastSelected = null;

            Axis xaxe = XAxes.First();
            // Null limits let the chart fit the axis to all the new points.
            xaxe.MinLimit = null;
            xaxe.MaxLimit = null;

            YAxes = [new Axis
            {
                Labeler = LabelerY,
                MinStep = 1,
                ForceStepToMin = true,
                MinLimit = -0.5,
                MaxLimit = _availabeEventProfiles.Length - 0.5,
                SeparatorsPaint = new SolidColorPaint(SKColors.LightGray)
            }];

            Series = [new ScatterSeries<EventItemModel>
            {
                Values = events,
                Mapping = Map,
                GeometrySize = 8,
                XToolTipLabelFormatter = XTooltip,
                YToolTipLabelFormatter = TooltipFormater
            }];

            // Each profile row gets a fixed band, plus room for the X axis labels.
            Height = 60 + 30 * _availabeEventProfiles.Length;
        }

        private static string LabelerX(DateTime dateTime)
        {
            return dateTime.ToString("d/M/yy HH:mm:ss");
        }

        private string LabelerY(double prof)
        {
            // The cast truncates the tick value; any position outside the rows gets an empty
            // label.
            int point = (int)prof;

            if (point < _availabeEventProfiles.Length && point >= 0)
            {
                return _titles[_availabeEventProfiles[point]];
            }
            return string.Empty;
        }

        /// <summary>
        /// The Y tooltip shows only the event description, not the row title.
        /// </summary>
        private string TooltipFormater(ChartPoint<EventItemModel, CircleGeometry, LabelGeometry>? point) =>
            point?.Model?.Description ?? string.Empty;

        private static string XTooltip(ChartPoint<EventItemModel, CircleGeometry, LabelGeometry>? point) =>
            $"{point?.Model?.DateTime} {point?.Model?.Description}";

        /// <summary>
        /// Y is the event's profile index in the array built by Update, so the point lands on the
        /// row that carries its title.
        /// </summary>
        private Coordinate Map(EventItemModel point, int arg2)
        {
            return new Coordinate(point.DateTime.Ticks, _availabeEventProfiles.FindIndex(0, (item) => item == point.EventProfile).Value);
        }
    }
}
