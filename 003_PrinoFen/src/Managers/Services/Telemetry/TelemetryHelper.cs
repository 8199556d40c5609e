/*
 * Extension methods that adjust telemetry values in place, visiting every non-null element of each
 * item and matching it by its unit. ApplyScalers sets an additional scaler taken from per-unit
 * settings. ApplyTransformationCoefficients replaces each value with its product by a per-unit
 * coefficient. Units with no configured scaler or coefficient are left unchanged.
 */
using System.Collections.Generic;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using Dlms.InteractionLevel.DriverSystem.Services.Stem;
using PrinoFen.Settings.AppPreferences;

namespace PrinoFen.Managers.Services.Telemetry;

public static class TelemetryHelper
{
    public static void ApplyScalers(this List<TelemetryItem> profile, UnitSettingsDto settings)
    {
        foreach (var item in profile)
        {
            foreach (var value in item.AllElements)
            {
                if(value is null)
                    continue;
                // A null lookup result means no scaler is set for this unit, so the element's
                // existing AdditionalScaler stays as it is.
                var scaler = settings[value.Unit];
                if(scaler is not null)
                    value.AdditionalScaler = scaler.Value;
            }
        }
    }
    public static void ApplyTransformationCoefficients(this List<TelemetryItem> profile, TransformationCoefficients coefficients)
    {
        // A null coefficient set leaves the whole profile untouched.
        if(coefficients is null)
            return;
        foreach (var item in profile)
        {
            foreach (var value in item.AllElements)
            {
                if(value is null)
                    continue;
                var coefficient = coefficients[value.Unit];
                if(coefficient is not null)
                    value.Update(value * coefficient);
            }
        }
    }
}
