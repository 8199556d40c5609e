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
                // X values are DateTime ticks. One unit is an hour, and steps and zoom go no finer
                // than a minute.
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
            _series = [new ScatterSeries<EventItemModel>()];

        }

        /// <summary>
        /// A null value leaves the range and selection unchanged. Otherwise the axis shows a
        /// two-minute window centred on the event, and only that item stays selected.
        /// </summary>
        public void UpdateVisibleRange(EventItemModel? value)
        {


            if (value == null)
            {
                return;
            }

            Axis xaxe = XAxes.First();
            xaxe.MinLimit = value.DateTime.AddMinutes(-1).Ticks;
            xaxe = XAxes.First();
            xaxe.MaxLimit = value.DateTime.AddMinutes(1).Ticks;

            if (_lastSelected != null)
            {
                _lastSelected.IsSelected = false;
            }

            value.IsSelected = true;
            _lastSelected = value;


        }

        private static string LabelerX(DateTime dateTime)
        {
            return dateTime.ToString("d/M/yy HH:mm:ss");
        }

        /// <summary>
        /// The Y value is an index into _availabeEventProfiles, so 1.7 truncates to 1. Indexes
        /// outside the array get an empty label.
        /// </summary>
        private string LabelerY(double prof)
        {
            int point = (int)prof;

            if (point < _availabeEventProfiles.Length && point >= 0)
            {
                return _titles[_availabeEventProfiles[point]];
            }
            return string.Empty;
        }

        /// <summary>
        /// Falls back to an empty string when the point or its model is missing.
        /// </summary>
        private string TooltipFormater(ChartPoint<EventItemModel, CircleGeometry, LabelGeometry>? point) =>
            point?.Model?.Description ?? string.Empty;

        private static string XTooltip(ChartPoint<EventItemModel, CircleGeometry, LabelGeometry>? point) =>
            $"{point?.Model?.DateTime} {point?.Model?.Description}";

        /// <summary>
        /// X is the event's ticks and Y is the profile's position in _availabeEventProfiles, the
        /// same index LabelerY turns back into a title.
        /// </summary>
        private Coordinate Map(EventItemModel point, int arg2)
        {
            return new Coordinate(point.DateTime.Ticks, _availabeEventProfiles.FindIndex(0, (item) => item == point.EventProfile).Value);
        }
    }
}
