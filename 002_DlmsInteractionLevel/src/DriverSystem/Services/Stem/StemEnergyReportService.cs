/*
 * Builds an energy report from one read of the meter's current-values profile. Read refreshes that
 * profile and takes its first row. Parse turns the row's cumulative active and reactive
 * import/export registers into one entry per tariff from 1 to 8, and ParseSumm does the same for
 * the all-tariff totals, tagged as tariff 0. A missing value for any tariff, for the totals or for
 * the clock makes the whole report null. Line and transformation losses are added only when their
 * resistance registers can be refreshed; otherwise the report is returned without them.
 */
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Energy;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.Extensions;
using System.Linq;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.Client;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Common.Enums;
using Dlms.Client.Types.Date;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemEnergyReportService : IEnergyReportService
    {
        /// <summary>
        /// Groups the four cumulative register identifiers read for one tariff, so Parse and
        /// ParseSumm share the same lookup steps.
        /// </summary>
        private record TariffObjects(
            SpodesObject ReactiveImport,
            SpodesObject ReactiveExport,
            SpodesObject ActiveImport,
            SpodesObject ActiveExport);

        /// <summary>
        /// Keys 1 to 8 are contiguous. Read counts from 1 up to the largest key and returns null at
        /// the first number that does not parse, so a new tariff must take the next number.
        /// </summary>
        private Dictionary<int, TariffObjects> _objectsByTariff = new()
        {
            { 1, new TariffObjects( SpodesObject.CumulativeReactiveEnergyImportT1, SpodesObject.CumulativeReactiveEnergyExportT1, SpodesObject.CumulativeActiveEnergyImportT1, SpodesObject.CumulativeActiveEnergyExportT1) },
            { 2, new TariffObjects( SpodesObject.CumulativeReactiveEnergyImportT2, SpodesObject.CumulativeReactiveEnergyExportT2, SpodesObject.CumulativeActiveEnergyImportT2, SpodesObject.CumulativeActiveEnergyExportT2) },
            { 3, new TariffObjects( SpodesObject.CumulativeReactiveEnergyImportT3, SpodesObject.CumulativeReactiveEnergyExportT3, SpodesObject.CumulativeActiveEnergyImportT3, SpodesObject.CumulativeActiveEnergyExportT3) },
            { 4, new TariffObjects( SpodesObject.CumulativeReactiveEnergyImportT4, SpodesObject.CumulativeReactiveEnergyExportT4, SpodesObject.CumulativeActiveEnergyImportT4, SpodesObject.CumulativeActiveEnergyExportT4) },
            { 5, new TariffObjects( SpodesObject.CumulativeReactiveEnergyImportT5, SpodesObject.CumulativeReactiveEnergyExportT5, SpodesObject.CumulativeActiveEnergyImportT5, SpodesObject.CumulativeActiveEnergyExportT5) },
            { 6, new TariffObjects( SpodesObject.CumulativeReactiveEnergyImportT6, SpodesObject.CumulativeReactiveEnergyExportT6, SpodesObject.CumulativeActiveEnergyImportT6, SpodesObject.CumulativeActiveEnergyExportT6) },
            { 7, new TariffObjects( SpodesObject.CumulativeReactiveEnergyImportT7, SpodesObject.CumulativeReactiveEnergyExportT7, SpodesObject.CumulativeActiveEnergyImportT7, SpodesObject.CumulativeActiveEnergyExportT7) },
            { 8, new TariffObjects( SpodesObject.CumulativeReactiveEnergyImportT8, SpodesObject.CumulativeReactiveEnergyExportT8, SpodesObject.CumulativeActiveEnergyImportT8, SpodesObject.CumulativeActiveEnergyExportT8) }
        };

        /// <summary>
        /// Register set for the totals across all tariffs, used by ParseSumm in place of a
        /// dictionary entry.
        /// </summary>
        private TariffObjects _summObjects = new(SpodesObject.CumulativeReactiveEnergyImport, SpodesObject.CumulativeReactiveEnergyExport, SpodesObject.CumulativeActiveEnergyImport, SpodesObject.CumulativeActiveEnergyExport);
               

        private EnergyByTariff ParseSumm(DlmsManager instance, Dictionary<DlmsCaptureObjectStructure, object> values)
        {
            var tariffObjets = _summObjects;

            // Each lookup finds the register's value in the captured row through the manager and
            // may yield null, which the check below handles.
            var qe = values.GetValue<ScalableValue>(instance, tariffObjets.ReactiveExport);
            var qi = values.GetValue<ScalableValue>(instance, tariffObjets.ReactiveImport);
            var ai = values.GetValue<ScalableValue>(instance, tariffObjets.ActiveImport);
            var ae = values.GetValue<ScalableValue>(instance, tariffObjets.ActiveExport);

            // All four values are required; one missing register discards the totals and, through
            // Read, the whole report.
            if (qe == null || ai == null || ae == null || qi == null)
            {
                return null;
            }

            // The combined active figure is import plus export, e.g. 120 imported and 5 exported
            // give 125.
            var a = ai + ae;

            // Tariff number 0 marks the totals. The arguments are, in order: active export,
            // reactive export, reactive import, active import, then the combined figure.
            return new EnergyByTariff(0, ae, qe, qi, ai, a);
        }

        private EnergyByTariff Parse(DlmsManager instance, Dictionary<DlmsCaptureObjectStructure, object> values, int tariff)
        {
            // An unknown tariff number gives null instead of letting the indexer below throw
            // KeyNotFoundException.
            if (!_objectsByTariff.ContainsKey(tariff)) { return null; }

            var tariffObjets = _objectsByTariff[tariff];


            var qe = values.GetValue<ScalableValue>(instance, tariffObjets.ReactiveExport);
            var qi = values.GetValue<ScalableValue>(instance, tariffObjets.ReactiveImport);
            var ai = values.GetValue<ScalableValue>(instance, tariffObjets.ActiveImport);
            var ae = values.GetValue<ScalableValue>(instance, tariffObjets.ActiveExport);

           if (qe == null || ai == null || ae == null || qi == null)
            {
                return null;
            }

            var a = ai + ae;

            // Same argument order as ParseSumm, but tagged with the requested tariff.
            return new EnergyByTariff(tariff, ae, qe, qi, ai, a);
        }

        public async Task<EnergyReportModel> Read(DlmsManager dlmsManager)
        {
            // All registers are read from this one profile row, so later lookups do not query each
            // register separately.
            var vp = dlmsManager.Objects.GetObject<ProfileWithScaler>(SpodesObject.VirtualCurrentValuesWithScaler);
            if (vp != null && (await vp.UpdateValue(dlmsManager)).IsOk)
            {
                // Only the first captured row is used; a null or empty result falls through to the
                // final null.
                var payload = vp.Result?.FirstOrDefault();
                if (payload != null)
                {
                    var tariffs = _objectsByTariff.Keys.OrderBy(x => x);
                    var list = new List<EnergyByTariff>();
                    // With keys 1 to 8 this runs eight times, and any tariff that fails to parse
                    // aborts the report instead of returning a partial list.
                    for (int i = 1; i <= tariffs.Max(); i++)
                    {
                        var item = Parse(dlmsManager, payload, i);
                        if (item == null)
                        {
                            return null;
                        }
                        list.Add(item);
                    }
                    var summ = ParseSumm(dlmsManager, payload);
                    if (summ == null)
                    {
                        return null;
                    }

                    // The report timestamp comes from the clock value in the same row.
                    var date = payload.GetValue<DlmsDateTime>(dlmsManager, SpodesObject.Clock);
                    if (date == null) { return null; }

                    var result = new EnergyReportModel(date.ToSystemDateTime(), summ, list);

                    // Losses are optional: if the resistance object is absent or its refresh
                    // fails, LineLosses stays unset and the report is still returned.
                    var lineResistance = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LineResistance);
                    if (lineResistance != null)
                    {
                        if (await lineResistance.UpdateRegister(dlmsManager))
                        {
                            var lineLossValue = payload.GetValue<ScalableValue>(dlmsManager, SpodesObject.LineLosses);

                            if (lineLossValue != null)
                            {
                                // The row's loss value is multiplied by the scaled resistance,
                                // e.g. 3 times 0.5 gives 1.5. The unit is then set to watt-hours
                                // whatever the operands carried.
                                result.LineLosses = lineLossValue * lineResistance.ValueWithApplyedScaler(); ;
                                result.LineLosses.Unit = DlmsUnit.WattHour;
                            }
                        }
                    }

                    var transResistance = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.TransformationResistance);
                    if (transResistance != null)
                    {
                        if (await transResistance.UpdateRegister(dlmsManager))
                        {
                            var transLosses = payload.GetValue<ScalableValue>(dlmsManager, SpodesObject.TransformationLosses);

                            if (transLosses != null)
                            {
                                // Unlike line losses, transformation losses are divided by the
                                // scaled resistance, e.g. 40 divided by 2 gives 20, before the
                                // unit is set to watt-hours.
                                result.TransformLosses = transLosses / transResistance.ValueWithApplyedScaler();
                                result.TransformLosses.Unit = DlmsUnit.WattHour;
                            }
                        }
                    }

                    return result;
                }
            }

            // Reached when the profile object is missing, its refresh does not report ok, or it
            // returned no row.
            return null;
        }
    }
}
