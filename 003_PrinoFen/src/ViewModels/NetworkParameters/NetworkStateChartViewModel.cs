/*
 * Turns a meter network profile into a vector diagram of phase currents and voltages for a chart.
 * The profile overload gathers currents, voltages, angles and line voltages into a
 * NetworkSettingsModel. The settings overload turns that into vectors through ChartInputData, and
 * CreateChart makes the chart series. Each vector is drawn as a line from the origin, plus an
 * arrowhead when it is long enough. Map converts each point from polar form (value, angle in
 * degrees) to chart X/Y, and the arrowhead is rotated to match.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers.Services.NetworkParameters;
using LiveChartsCore;
using LiveChartsCore.Drawing;
using LiveChartsCore.Kernel;
using LiveChartsCore.Measure;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Drawing;
using LiveChartsCore.SkiaSharpView.Drawing.Geometries;
using LiveChartsCore.SkiaSharpView.Painting;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Point = LiveChartsCore.Kernel.Coordinate;
using Math = System.Math;

namespace PrinoFen.ViewModels.NetworkParameters;
public partial class NetworkStateChartViewModel : ViewModelBase
{
    /// <summary>
    /// Returns an empty string for every value, so data points get no text label.
    /// </summary>
    public Func<double, string> Formatter { get; set; } = v => string.Empty;
    public Axis[] XAxes { get; set; } = new Axis[]
    {
        new Axis
        {
            Labeler = v => string.Empty // Убираем подписи
        }
    };

    public Axis[] YAxes { get; set; } = new Axis[]
    {
        new Axis
        {
            Labeler = v => string.Empty // Убираем подписи
        }
    };
    [ObservableProperty]
    private List<ISeries> _series;

    /// <summary>
    /// A null model still redraws the chart, using a NetworkSettingsModel that was never filled in.
    /// This avoids leaving the previous diagram on screen.
    /// </summary>
    public void Update(NetworkProfileModel model)
    {
        var settingsModel = new NetworkSettingsModel();

        if (model is not null)
        {
            // The profile groups its elements, so they are flattened into one list that each
            // lookup below searches.
            var allElements = model.AllElements.SelectMany(d => d).ToList();
            settingsModel.Ia = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.AmperageA);
            settingsModel.Ib = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.AmperageB);
            settingsModel.Ic = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.AmperageC);

            settingsModel.Ua = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.VoltageA);
            settingsModel.Ub = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.VoltageB);
            settingsModel.Uc = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.VoltageC);

            settingsModel.PhaseAngleA = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.InphaseAngelA);
            settingsModel.PhaseAngleB = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.InphaseAngelB);
            settingsModel.PhaseAngleC = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.InphaseAngelC);

            settingsModel.InphaseVoltageAB = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.LineVoltageAB);
            settingsModel.InphaseVoltageBC = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.LineVoltageBC);
            settingsModel.InphaseVoltageAC = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.LineVoltageAC);

            settingsModel.UaUbAngle = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.PhaseAngleAB);
            settingsModel.UaUcAngle = ProfileElementHelper.GetDoubleValue(allElements, SpodesObject.PhaseAngleAC);
            settingsModel.IsDefaultAngleDirection = model.IsDefaultAngleDirection;
        }
        Update(settingsModel);
    }

    /// <summary>
    /// Builds an open chevron whose tip, at (8,4), points along +x. It then rotates it to the
    /// vector's direction. The rotation is negated because Skia's Y axis points down while the
    /// chart's points up: angle 90 gives -90, so the tip points up on screen.
    /// </summary>
    string GetSVGArrow(double angle, double value)
    {
        // Map multiplies by a negative value, which puts the tip on the opposite side. For
        // example, value -5 at 30° lands at 210°, so the arrow is turned by 180° to match.
        if (value < 0)
        {
            angle += 180;
        }
        var path = SKPath.ParseSvgPathData("M 0 0 L 8 4 L 0 8");
        var matr = SKMatrix.CreateRotationDegrees((float)-angle);
        path.Transform(matr);
        return path.ToSvgPathData();
    }

    public void Update(NetworkSettingsModel data)
    {
        var chartInputData = new ChartInputData(data);
        CreateChart(chartInputData.GetModel());
    }

    /// <summary>
    /// Builds the whole list first and assigns Series once, so the chart gets one change notice per
    /// update.
    /// </summary>
    public void CreateChart(IEnumerable<Vector> models)
    {
        var list = new List<ISeries>();

        foreach (var item in models)
        {
            try
            {
                // The first point has value 0, so Map puts it at the origin whatever its angle.
                // The line always starts at the diagram's centre.
                list.Add(new LineSeries<Vector>
                {
                    Values = new Vector[]
                    {
                        new Vector {Value = 0, Angle = 30},
                        new Vector {Value = item.Value, Angle = item.Angle}
                    },
                    Fill = new SolidColorPaint(SKColors.Transparent),
                    Stroke = new SolidColorPaint(item.Color, 2),
                    GeometrySize = 0,
                    GeometryFill = new SolidColorPaint(SKColors.Transparent),
                    Mapping = (v, i) => { return Map(v); },
                    GeometryStroke = new SolidColorPaint(SKColors.Transparent),
                });
                // Vectors with magnitude 0.05 or less get no arrowhead, so a near-zero phase shows
                // no stray marker at the centre.
                if (Math.Abs(item.Value) > 0.05)
                {
                    list.Add(new LineSeries<Vector, SVGPathGeometry>
                    {
                        Values = new Vector[]
                        {
                            new() { Value = item.Value, Angle = item.Angle }
                        },
                        Fill = new SolidColorPaint(SKColors.Transparent),
                        GeometryFill = new SolidColorPaint(SKColors.Transparent),
                        GeometrySize = 10,
                        GeometryStroke = new SolidColorPaint(item.Color, 2),
                        Mapping = (v, i) => { return Map(v); },
                        GeometrySvg = GetSVGArrow(item.Angle, item.Value)
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        Series = list;
    }

    /// <summary>
    /// Polar to Cartesian conversion. For example, value 2 at 90° gives about (0, 2), and value 3
    /// at 0° gives (3, 0).
    /// </summary>
    private Point Map(Vector vec)
    {
        return new Point(Math.Cos(MathHelper.DegreeToRadian(vec.Angle)) * vec.Value, Math.Sin(MathHelper.DegreeToRadian(vec.Angle)) * vec.Value);
    }
}
/// <summary>
/// Serves both as the input model from ChartInputData and as the point type of the line series. The
/// constructor parses the colour from a string with SKColor.Parse.
/// </summary>
public class Vector
{
    public Vector() { }
    public Vector(double value, double angle, string color, string? title = null, DataLabelsPosition dataLabelsPosition = DataLabelsPosition.Left)
    {
        Value = value;
        Angle = angle;
        Color = SKColor.Parse(color);
        Title = title;
        DataLabelsPosition = dataLabelsPosition;
    }
    public DataLabelsPosition DataLabelsPosition { get; set; }
    public double Value { get; set; }
    public double Angle { get; set; }
    public SKColor Color { get; set; }
    public string? Title { get; set; }
}
