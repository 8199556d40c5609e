using System;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models;

/// <summary>
/// One chart point of the quality report.
/// </summary>
public class DateModel
{
    public DateModel(DateTime time, double value)
    {
        Time = time;
        Value = value;
    }

    public DateTime Time { get; }

    public double Value { get; }
}
