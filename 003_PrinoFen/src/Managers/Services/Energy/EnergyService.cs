/*
 * Reads an energy report through the driver's energy report service and adjusts its values before
 * returning it. Each value's AdditionalScaler is set from the per-unit scales saved under the
 * "UnitSettings" preferences. When the meter's ApplyTransformationRatiosByMeter flag is false and
 * the caller asks for it, each value is also multiplied by the coefficient for its unit.
 * Coefficients are read from the meter on every call, and a failed coefficient read fails the
 * whole report. Both adjustments cover every tariff row plus the summary, line-loss and
 * transform-loss values.
 */
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Energy;
using PrinoFen.Assets;
using PrinoFen.Settings.AppPreferences;
using PrinoFen.Helpers;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Energy
{
    public class EnergyService
    {
        /// <summary>
        /// Loaded again on each Update, so changed unit settings apply from the next read.
        /// </summary>
        private readonly DefaultAppPreferencesManager<UnitSettingsDto> _settings = new("UnitSettings");
        /// <summary>
        /// Used here only to read the coefficients before scaling.
        /// </summary>
        private readonly TransformationCoefficientsService _transformationCoefficientsService = new();

        private void ApplyScalers(EnergyByTariff model, UnitSettingsDto settings)
        {
            // Like the coefficient overload, this loop skips null entries, so a tariff with a
            // missing energy value keeps scaling the values that exist.
            var values = new ScalableValue[] { model.ActiveImport, model.ReactiveImport, model.ActiveExport, model.ReactiveExport, model.ActiveEnergy };
            foreach (var value in values)
            {
                if (value is null)
                    continue;
                var scale = settings[value.Unit];
                if (!scale.HasValue)
                    continue;
                value.AdditionalScaler = scale.Value;
            }
        }

        /// <summary>
        /// Single-value form, used for the summary and loss values. A unit with no saved scale
        /// leaves AdditionalScaler unchanged.
        /// </summary>
        private void ApplyScalers(ScalableValue model, UnitSettingsDto settings)
        {
            if (model is null)
                return;

            var scale = settings[model.Unit];
            if (!scale.HasValue)
                return;
            model.AdditionalScaler = scale.Value;
        }

        /// <summary>
        /// The coefficient is looked up by the value's unit. Units without a coefficient are left
        /// as read. The product of value and coefficient replaces the value in place through
        /// Update.
        /// </summary>
        private void ApplyTransformationCoefficients(ScalableValue model, TransformationCoefficients coefficients)
        {
            if (model is null)
                return;
            if (coefficients is null)
                return;
            var coef = coefficients[model.Unit];
            if (coef is not null)
                model.Update(model * coef);
        }

        /// <summary>
        /// Each of the five tariff values looks up the coefficient for its own unit, so values with
        /// different units can receive different coefficients.
        /// </summary>
        private void ApplyTransformationCoefficients(EnergyByTariff model, TransformationCoefficients coefficients)
        {
            if (coefficients is null)
                return;

            var values = new ScalableValue[] { model.ActiveImport, model.ReactiveImport, model.ActiveExport, model.ReactiveExport, model.ActiveEnergy };
            foreach (var value in values)
            {
                if (value is null)
                    continue;
                var coef = coefficients[value.Unit];
                if (coef is null)
                    continue;
                value.Update(value * coef);
            }
        }

        public async Task<EnergyReportModel> Update(MeterManager instance, bool applyTransformationCoefficients)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.EnergyReportService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                var response = await service.Read(instance.Manager);
                if (response == null)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    return null;
                }

                // Read on every call, before any scaling. A null result discards the report
                // already read and returns null.
                var transformationCoefficients = await _transformationCoefficientsService.UpdateTransformationCoefficientsValue(instance);
                if (transformationCoefficients is null)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    return null;
                }

                // ReadFinish is posted before the scaling below. An exception thrown while scaling
                // therefore posts ReadError after it.
                StatusPanelHelper.Send(StringResources.ReadFinish);
                // When no settings are saved, a fresh UnitSettingsDto is used.
                var settings = _settings.Load() ?? new UnitSettingsDto();
                // Scalers are applied before coefficients, so a value that gets both carries its
                // AdditionalScaler into the multiplication.
                response.EnergyByTariffs.ForEach(x =>
                {
                    ApplyScalers(x, settings);
                });
                ApplyScalers(response.SummaryEnergy, settings);
                ApplyScalers(response.LineLosses, settings);
                ApplyScalers(response.TransformLosses, settings);

                // Coefficients are multiplied in only when this flag is false and
                // applyTransformationCoefficients is true. Example: flag false and caller true
                // multiplies every value, while flag true leaves the values with scalers only.
                if (transformationCoefficients.ApplyTransformationRatiosByMeter.Value == false)
                {
                    if (applyTransformationCoefficients)
                    {
                        response.EnergyByTariffs.ForEach(x =>
                        {
                            ApplyTransformationCoefficients(x, transformationCoefficients);
                        });
                        ApplyTransformationCoefficients(response.SummaryEnergy, transformationCoefficients);
                        ApplyTransformationCoefficients(response.LineLosses, transformationCoefficients);
                        ApplyTransformationCoefficients(response.TransformLosses, transformationCoefficients);
                    }
                }

                return response;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
        }
    }
}
