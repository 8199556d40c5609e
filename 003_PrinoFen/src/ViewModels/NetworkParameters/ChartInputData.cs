using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Media;
using PrinoFen.Helpers;
using SkiaSharp;

namespace PrinoFen.ViewModels.NetworkParameters;

/// <summary>
/// Turns measured network values into the vectors of the phasor diagram. Ua points straight up;
/// the other angles are measured from it clockwise for the default angle direction and
/// anticlockwise otherwise. Voltages are scaled so the longest one has length 1, currents so the
/// longest one has length 0.75; values that were not read are left out.
/// </summary>
public class ChartInputData
{
    private const double UaAngle = 90;
    private const double CurrentLength = 0.75;
    private static readonly SKColor LineVoltageColor = SKColors.Gray;

    private readonly NetworkSettingsModel _data;

    public ChartInputData(NetworkSettingsModel data)
    {
        _data = data;
    }

    public IEnumerable<Vector> GetModel()
    {
        var sign = _data.IsDefaultAngleDirection ? -1 : 1;
        var angleA = UaAngle;
        var angleB = UaAngle + sign * (_data.UaUbAngle ?? 120);
        var angleC = UaAngle + sign * (_data.UaUcAngle ?? 240);

        var voltages = new List<Vector>
        {
            Create(_data.Ua, angleA, ColorHelper.PhaseA, "Ua"),
            Create(_data.Ub, angleB, ColorHelper.PhaseB, "Ub"),
            Create(_data.Uc, angleC, ColorHelper.PhaseC, "Uc"),
            Create(_data.InphaseVoltageAB, DifferenceAngle(_data.Ua, angleA, _data.Ub, angleB), LineVoltageColor, "Uab"),
            Create(_data.InphaseVoltageBC, DifferenceAngle(_data.Ub, angleB, _data.Uc, angleC), LineVoltageColor, "Ubc"),
            Create(_data.InphaseVoltageAC, DifferenceAngle(_data.Ua, angleA, _data.Uc, angleC), LineVoltageColor, "Uac"),
        };

        // A positive phase angle means the current lags its voltage.
        var currents = new List<Vector>
        {
            Create(_data.Ia, angleA + sign * (_data.PhaseAngleA ?? 0), ColorHelper.PhaseA, "Ia"),
            Create(_data.Ib, angleB + sign * (_data.PhaseAngleB ?? 0), ColorHelper.PhaseB, "Ib"),
            Create(_data.Ic, angleC + sign * (_data.PhaseAngleC ?? 0), ColorHelper.PhaseC, "Ic"),
        };

        return Scale(voltages, 1).Concat(Scale(currents, CurrentLength));
    }

    private static Vector Create(double? value, double angle, SolidColorBrush brush, string title)
        => Create(value, angle, new SKColor(brush.Color.R, brush.Color.G, brush.Color.B, brush.Color.A), title);

    private static Vector Create(double? value, double angle, SKColor color, string title)
        => new() { Value = value ?? double.NaN, Angle = angle, Color = color, Title = title };

    /// <summary>
    /// Direction of the difference of two phasors; a magnitude that was not read counts as 1.
    /// </summary>
    private static double DifferenceAngle(double? first, double firstAngle, double? second, double secondAngle)
    {
        var x = (first ?? 1) * Math.Cos(firstAngle.DegreeToRadian()) - (second ?? 1) * Math.Cos(secondAngle.DegreeToRadian());
        var y = (first ?? 1) * Math.Sin(firstAngle.DegreeToRadian()) - (second ?? 1) * Math.Sin(secondAngle.DegreeToRadian());
        return Math.Atan2(y, x).RadianToDegree();
    }

    private static IEnumerable<Vector> Scale(List<Vector> vectors, double length)
    {
        var read = vectors.Where(vector => !double.IsNaN(vector.Value)).ToList();
        var max = read.Count == 0 ? 0 : read.Max(vector => Math.Abs(vector.Value));
        foreach (var vector in read)
        {
            vector.Value = max == 0 ? 0 : vector.Value / max * length;
        }
        return read;
    }
}
