/*
 * Reads telemetry from the current driver and post-processes it before returning. Unit scalers
 * from saved preferences are always applied to the data. Transformation coefficients, obtained
 * through the base TransformationCoefficientsService, are applied only when requested and when
 * ApplyTransformationRatiosByMeter is false. Status messages bracket the read. An unsupported
 * driver or an exception yields null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services;
using Dlms.InteractionLevel.DriverSystem.Services.Stem;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Settings.AppPreferences;

namespace PrinoFen.Managers.Services.Telemetry;

public class TelemetryService : TransformationCoefficientsService
{
    /// <summary>
    /// Unit settings are stored under this preferences key. Load runs on every Update, so saved
    /// changes take effect on the next read.
    /// </summary>
    private readonly DefaultAppPreferencesManager<UnitSettingsDto> _settings = new DefaultAppPreferencesManager<UnitSettingsDto>("UnitSettings");

    public async Task<List<TelemetryItem>> Update(MeterManager instance,
        bool applyTransformationCoefficients)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);

        try
        {
            var transformationCoefficients = (Dlms.InteractionLevel.DriverSystem.Services.Models.TransformationCoefficients)null;
            // Coefficients are fetched before the telemetry service is checked, so this read
            // happens even when telemetry then proves unsupported.
            if (applyTransformationCoefficients)
                transformationCoefficients = await UpdateTransformationCoefficientsValue(instance);
            var result = (List<TelemetryItem>)null;
            ITelemetryService? service = instance.Manager.CurrentDriver?.Services?.TelemetryService;
            if (service is null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var telemetry = await service.Read(instance.Manager);
            // A null telemetry or null Data gives a null result but still posts ReadFinish, unlike
            // the unsupported case.
            if (telemetry is not null)
            {
                var data = telemetry.Data;
                if (data is not null)
                {
                    // A fresh UnitSettingsDto stands in when no settings have been saved.
                    data.ApplyScalers(_settings.Load() ?? new UnitSettingsDto());
                    // Non-null coefficients already imply that applyTransformationCoefficients was
                    // true, since they are only fetched in that case. The check that matters is
                    // the ApplyTransformationRatiosByMeter flag.
                    if (transformationCoefficients is not null && !transformationCoefficients.ApplyTransformationRatiosByMeter.Value)
                    {
                        if (applyTransformationCoefficients)
                            data.ApplyTransformationCoefficients(transformationCoefficients);
                    }
                }
                result = data;
            }
            StatusPanelHelper.Send(StringResources.ReadFinish);
            return result;
        }
        catch (Exception e)
        {
            StatusPanelHelper.Send(StringResources.ReadError);
        }

        return null;
    }
}
