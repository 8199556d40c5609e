/*
 * Draws one phase's power triangle as three vectors on a fixed chart: apparent power S, active
 * power P and reactive power Q. Update reads the power factor and reactive power from a network
 * profile, derives the phase angle and passes vectors scaled to 0.9 to CreateChart. CreateChart
 * turns each vector into a line from the origin plus, for vectors that are not too short, an
 * arrowhead carrying a label. Series is replaced in one assignment, and a null profile or a
 * missing value clears it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Helpers;
using PrinoFen.Managers.Services.NetworkParameters;
using LiveChartsCore;
using LiveChartsCore.Defaults;
using LiveChartsCore.Drawing;
using LiveChartsCore.Kernel;
using LiveChartsCore.Measure;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Drawing.Geometries;
using LiveChartsCore.SkiaSharpView.Painting;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.ViewModels.NetworkParameters.PowerGraph
{
    public partial class PowerGraphModel : ObservableObject
    {
        /// <summary>
        /// Update and CreateChart replace this list as a whole rather than mutating it, so the
        /// generated property raises its change notification.
        /// </summary>
        [ObservableProperty]
        private List<ISeries> _series = [];

        #region Настройки

        public string Title { get; }
        public string Phase { get; }

        /// <summary>
        /// Identify which profile values hold the power factor and the reactive power; Update looks
        /// both up through GetDoubleValue.
        /// </summary>
        public Dlms.Client.DlmsObjectModels.SpodesObject CosObject { get; }
        public Dlms.Client.DlmsObjectModels.SpodesObject ReactivePowerObject { get; }

        #endregion

        #region Настройки осей
        private static readonly string _sumColor = "#66D245";
        private static readonly string _pColor = "#EB1111";
        private static readonly string _qColor = "#1C8FF3";
        /// <summary>
        /// Length of S, which leaves a margin of 0.1 inside the ±1 axis limits.
        /// </summary>
        private static readonly double _oneValue = 0.9;


        public Func<double, string> Formatter { get; } = v => string.Empty;


        /// <summary>
        /// Both axes are fixed to -1..1 so every vector fits, since none is longer than 0.9. The
        /// empty labelers hide tick text, and the Y axis is not shown at all.
        /// </summary>
        public Axis[] XAxes { get; } =
        [
            new()
            {
                MinLimit = -1,
                MaxLimit = 1,
                MinStep = 0.1,
                Labeler = v => "",
                IsVisible = true,
                Padding = new Padding(0)
            }
        ];
        public Axis[] YAxes { get; } =
        [
            new()
            {
                MinLimit = -1,
                MaxLimit = 1,
                MinStep = 0.5,
                Labeler = v => "",
                IsVisible = false,
                Padding = new Padding(0)
            }
        ];
        #endregion
        /// <summary>
        /// Converts a polar Vector to chart coordinates, with Angle in degrees through the helper
        /// and Value as the length; for example, Value 0.9 at 90 gives (0, 0.9).
        /// </summary>
        private Coordinate Map(Vector vec)
        {
            return new Coordinate(Math.Cos(MathHelper.DegreeToRadian(vec.Angle)) * vec.Value,
                    Math.Sin(MathHelper.DegreeToRadian(vec.Angle)) * vec.Value);
        }

        public void Update(NetworkProfileModel model)
        {
            if (model is null)
            {
                Series = [];
                return;
            }

            // Flattens the grouped elements so both values can be found in a single list.
            var elements = model.AllElements.SelectMany(d => d).ToList();
            double? cos = elements.GetDoubleValue(CosObject);
            double? reactive = elements.GetDoubleValue(ReactivePowerObject);
            // A null reactive value compares false here, so sign falls back to +1; the sign is
            // only used once both values are present.
            var sign = reactive < 0 ? -1 : 1;

            if (cos.HasValue && reactive.HasValue)
            {
                // Q's length comes from cos alone, and the reactive value supplies only its sign.
                // For cos 0.8, acos gives 36.87°, so S lies at ±36.87°, P has length 0.72 at 0°
                // and Q has length 0.6 × 0.9 = 0.54 at ±90°.
                var angle = sign * MathHelper.RadianToDegree(Math.Acos(cos.Value));

                CreateChart(
                    [
                        new Vector(_oneValue, angle,
                            _sumColor,
                            $"S{Phase}", DataLabelsPosition.End),
                        new Vector(cos.Value * _oneValue, 0,
                            _pColor,
                            $"P{Phase}", DataLabelsPosition.Right),
                        new Vector(Math.Sqrt(1 - Math.Pow(cos.Value, 2)) * _oneValue, sign * 90,
                            _qColor,
                            $"Q{Phase}", DataLabelsPosition.Start)
                    ]);

                return;
            }

            Series = [];
        }

        public PowerGraphModel(string phase, string title, Dlms.Client.DlmsObjectModels.SpodesObject cos,
            Dlms.Client.DlmsObjectModels.SpodesObject reactivePower)
        {
            Title = title;
            Phase = phase;
            CosObject = cos;
            ReactivePowerObject = reactivePower;
        }
        /// <summary>
        /// A negative length makes Map place the tip on the opposite side of the origin, so the
        /// arrow is turned a further 180° to match.
        /// </summary>
        private string GetSVGArrow(double angle, double value)
        {
            if(value < 0)
            {
                angle += 180;
            }
            // A chevron pointing along +x with its apex at (8,4). The rotation uses -angle because
            // Skia's y axis points down, while chart angles grow counterclockwise.
            var path = SKPath.ParseSvgPathData("M 0 0 L 8 4 L 0 8");
            path.Transform(SKMatrix.CreateRotationDegrees((float)-angle));
            return path.ToSvgPathData();
        }

        public void CreateChart(IEnumerable<Vector> models)
        {
            var series = new List<ISeries>();

            foreach (var model in models)
            {
                try
                {
                    // Line from the origin to the tip; the first point has Value 0, so its Angle
                    // has no effect and it maps to (0,0).
                    series.Add(new LineSeries<Vector>
                    {
                        Values = new[]
                        {
                            new Vector { Value = 0, Angle = 30 },
                            new Vector { Value = model.Value, Angle = model.Angle }
                        },
                        Fill = new SolidColorPaint(SKColors.Transparent),
                        Stroke = new SolidColorPaint(model.Color, 2),

                        GeometrySize = 0,
                        GeometryFill = new SolidColorPaint(SKColors.Transparent),
                        Mapping = (v, i) => Map(v),
                        GeometryStroke = new SolidColorPaint(SKColors.Transparent),
                    });

                    // Only vectors longer than 0.05 get an arrowhead and label; for example, cos
                    // 0.999 gives Q ≈ 0.04, which is drawn as a bare line.
                    if (Math.Abs(model.Value) > 0.05)
                    {
                        series.Add(new LineSeries<Vector, SVGPathGeometry>
                        {
                            Values = new[]
                            {
                                new Vector { Value = model.Value, Angle = model.Angle }
                            },
                            Fill = new SolidColorPaint(SKColors.Transparent),
                            GeometryFill = new SolidColorPaint(SKColors.Transparent),
                            GeometrySize = 10,
                            GeometryStroke = new SolidColorPaint(model.Color, 2),
                            Mapping = (v, i) => Map(v),
                            IsVisible = true,
                            GeometrySvg = GetSVGArrow(model.Angle, model.Value),
                            DataLabelsPaint = new SolidColorPaint(model.Color, 2),
                            DataLabelsSize = 12,
                            DataLabelsPosition = model.DataLabelsPosition,
                            DataLabelsFormatter = (point) =>
                            {
                                return model.Title ?? "";
                            },
                            
                            DataLabelsPadding = new Padding(0)
                        });
                    }
                }
                catch (Exception)
                {
                    // An exception while building one vector drops only that vector; series
                    // already added for earlier vectors are kept.
                    continue;
                }
            }
            Series = series;
        }


    }
}
