using System;

namespace PrinoFen.ViewModels.Telemetry
{
    /// <summary>
    /// An immutable record pairing a timestamp with one double value.
    /// </summary>
    public record MeasureModel(DateTime DateTime, double Value);
}
