/*
 * Defines immutable records carrying status text and a boolean per-meter transformation-ratio
 * flag.
 */
using System.Data.Common;

namespace PrinoFen.Helpers;

public record StatusMessage(string Message);
public record ApplyTransformationRatiosByMeterChanged(bool ApplyTransformationRatiosByMeter);
