/*
 * Saved form of the transformation coefficients unit: its enabled flag and the coefficient values
 * it writes.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models;

namespace PrinoFen.ViewModels.GroupOperations;

public class TransformationCoefficientsConfigurationModel(bool isEnabled, TransformationCoefficients coefficients)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public TransformationCoefficients? Coefficients { get; set; } = coefficients;
}
