/*
 * Reads power-quality values from a meter through a DlmsManager and turns them into a
 * CurrentQualityModel or a CurrentHarmonicProfile for the IQualityValuesService contract. Current
 * quality values come from separate number registers, each read straight into its matching
 * property of one model. Harmonics come from a single profile object, and only its first captured
 * record is parsed. A static table maps each harmonic number to its three per-phase object
 * identifiers, and both Parse overloads resolve captured values through it. A failed read or a
 * missing harmonic value yields null rather than a partial result, while registers absent from the
 * object list are skipped.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Quality;
using System.Linq;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.Extensions;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    /// <summary>
    /// Сервис для Stem
    /// </summary>
    public class StemQualityValuesService : IQualityValuesService
    {
        /// <summary>
        /// Maps a harmonic number to its phase A, B and C objects. Key 0 holds the summary (sum)
        /// objects and keys 2 through 40 hold the individual harmonics. There is no key 1, so the
        /// indexer lookup in Parse throws KeyNotFoundException for 1 or for any number outside 0
        /// and 2–40. The profile parser asks only for 2–40 and then 0, and all of those keys exist.
        /// </summary>
        private static readonly Dictionary<int, HarmonicParameterObjects> _parameters = new()
        {
            { 0, new(SpodesObject.HarmonicSumKuPhaseA, SpodesObject.HarmonicSumKuPhaseB, SpodesObject.HarmonicSumKuPhaseC) },
            { 2, new(SpodesObject.Harmonic2KuPhaseA, SpodesObject.Harmonic2KuPhaseB, SpodesObject.Harmonic2KuPhaseC) },
            { 3, new(SpodesObject.Harmonic3KuPhaseA, SpodesObject.Harmonic3KuPhaseB, SpodesObject.Harmonic3KuPhaseC) },
            { 4, new(SpodesObject.Harmonic4KuPhaseA, SpodesObject.Harmonic4KuPhaseB, SpodesObject.Harmonic4KuPhaseC) },
            { 5, new(SpodesObject.Harmonic5KuPhaseA, SpodesObject.Harmonic5KuPhaseB, SpodesObject.Harmonic5KuPhaseC) },
            { 6, new(SpodesObject.Harmonic6KuPhaseA, SpodesObject.Harmonic6KuPhaseB, SpodesObject.Harmonic6KuPhaseC) },
            { 7, new(SpodesObject.Harmonic7KuPhaseA, SpodesObject.Harmonic7KuPhaseB, SpodesObject.Harmonic7KuPhaseC) },
            { 8, new(SpodesObject.Harmonic8KuPhaseA, SpodesObject.Harmonic8KuPhaseB, SpodesObject.Harmonic8KuPhaseC) },
            { 9, new(SpodesObject.Harmonic9KuPhaseA, SpodesObject.Harmonic9KuPhaseB, SpodesObject.Harmonic9KuPhaseC) },
            { 10, new(SpodesObject.Harmonic10KuPhaseA, SpodesObject.Harmonic10KuPhaseB, SpodesObject.Harmonic10KuPhaseC) },
            { 11, new(SpodesObject.Harmonic11KuPhaseA, SpodesObject.Harmonic11KuPhaseB, SpodesObject.Harmonic11KuPhaseC) },
            { 12, new(SpodesObject.Harmonic12KuPhaseA, SpodesObject.Harmonic12KuPhaseB, SpodesObject.Harmonic12KuPhaseC) },
            { 13, new(SpodesObject.Harmonic13KuPhaseA, SpodesObject.Harmonic13KuPhaseB, SpodesObject.Harmonic13KuPhaseC) },
            { 14, new(SpodesObject.Harmonic14KuPhaseA, SpodesObject.Harmonic14KuPhaseB, SpodesObject.Harmonic14KuPhaseC) },
            { 15, new(SpodesObject.Harmonic15KuPhaseA, SpodesObject.Harmonic15KuPhaseB, SpodesObject.Harmonic15KuPhaseC) },
            { 16, new(SpodesObject.Harmonic16KuPhaseA, SpodesObject.Harmonic16KuPhaseB, SpodesObject.Harmonic16KuPhaseC) },
            { 17, new(SpodesObject.Harmonic17KuPhaseA, SpodesObject.Harmonic17KuPhaseB, SpodesObject.Harmonic17KuPhaseC) },
            { 18, new(SpodesObject.Harmonic18KuPhaseA, SpodesObject.Harmonic18KuPhaseB, SpodesObject.Harmonic18KuPhaseC) },
            { 19, new(SpodesObject.Harmonic19KuPhaseA, SpodesObject.Harmonic19KuPhaseB, SpodesObject.Harmonic19KuPhaseC) },
            { 20, new(SpodesObject.Harmonic20KuPhaseA, SpodesObject.Harmonic20KuPhaseB, SpodesObject.Harmonic20KuPhaseC) },
            { 21, new(SpodesObject.Harmonic21KuPhaseA, SpodesObject.Harmonic21KuPhaseB, SpodesObject.Harmonic21KuPhaseC) },
            { 22, new(SpodesObject.Harmonic22KuPhaseA, SpodesObject.Harmonic22KuPhaseB, SpodesObject.Harmonic22KuPhaseC) },
            { 23, new(SpodesObject.Harmonic23KuPhaseA, SpodesObject.Harmonic23KuPhaseB, SpodesObject.Harmonic23KuPhaseC) },
            { 24, new(SpodesObject.Harmonic24KuPhaseA, SpodesObject.Harmonic24KuPhaseB, SpodesObject.Harmonic24KuPhaseC) },
            { 25, new(SpodesObject.Harmonic25KuPhaseA, SpodesObject.Harmonic25KuPhaseB, SpodesObject.Harmonic25KuPhaseC) },
            { 26, new(SpodesObject.Harmonic26KuPhaseA, SpodesObject.Harmonic26KuPhaseB, SpodesObject.Harmonic26KuPhaseC) },
            { 27, new(SpodesObject.Harmonic27KuPhaseA, SpodesObject.Harmonic27KuPhaseB, SpodesObject.Harmonic27KuPhaseC) },
            { 28, new(SpodesObject.Harmonic28KuPhaseA, SpodesObject.Harmonic28KuPhaseB, SpodesObject.Harmonic28KuPhaseC) },
            { 29, new(SpodesObject.Harmonic29KuPhaseA, SpodesObject.Harmonic29KuPhaseB, SpodesObject.Harmonic29KuPhaseC) },
            { 30, new(SpodesObject.Harmonic30KuPhaseA, SpodesObject.Harmonic30KuPhaseB, SpodesObject.Harmonic30KuPhaseC) },
            { 31, new(SpodesObject.Harmonic31KuPhaseA, SpodesObject.Harmonic31KuPhaseB, SpodesObject.Harmonic31KuPhaseC) },
            { 32, new(SpodesObject.Harmonic32KuPhaseA, SpodesObject.Harmonic32KuPhaseB, SpodesObject.Harmonic32KuPhaseC) },
            { 33, new(SpodesObject.Harmonic33KuPhaseA, SpodesObject.Harmonic33KuPhaseB, SpodesObject.Harmonic33KuPhaseC) },
            { 34, new(SpodesObject.Harmonic34KuPhaseA, SpodesObject.Harmonic34KuPhaseB, SpodesObject.Harmonic34KuPhaseC) },
            { 35, new(SpodesObject.Harmonic35KuPhaseA, SpodesObject.Harmonic35KuPhaseB, SpodesObject.Harmonic35KuPhaseC) },
            { 36, new(SpodesObject.Harmonic36KuPhaseA, SpodesObject.Harmonic36KuPhaseB, SpodesObject.Harmonic36KuPhaseC) },
            { 37, new(SpodesObject.Harmonic37KuPhaseA, SpodesObject.Harmonic37KuPhaseB, SpodesObject.Harmonic37KuPhaseC) },
            { 38, new(SpodesObject.Harmonic38KuPhaseA, SpodesObject.Harmonic38KuPhaseB, SpodesObject.Harmonic38KuPhaseC) },
            { 39, new(SpodesObject.Harmonic39KuPhaseA, SpodesObject.Harmonic39KuPhaseB, SpodesObject.Harmonic39KuPhaseC) },
            { 40, new(SpodesObject.Harmonic40KuPhaseA, SpodesObject.Harmonic40KuPhaseB, SpodesObject.Harmonic40KuPhaseC) }
        };

        /// <summary>
        /// Groups the three per-phase object identifiers of one table entry, so a single dictionary
        /// lookup yields everything Parse needs for that harmonic.
        /// </summary>
        private record HarmonicParameterObjects(SpodesObject PhaseA, SpodesObject PhaseB, SpodesObject PhaseC);

        /// <inheritdoc/>
        public async Task<CurrentHarmonicProfile?> ReadHarmonicProfile(DlmsManager dlmsManager)
        {
            // If GetObject yields null, nothing is requested from the meter and the method returns
            // null.
            var profile = dlmsManager.Objects.GetObject<ProfileWithScaler>(SpodesObject.VirtualHarmonicProfileWithScaler);
            if (profile == null) return null;
            // UpdateValue fetches the profile contents. A null response and a response that is not
            // OK are both treated as failure, so Parse only ever sees a successfully updated
            // Result.
            var response = await profile.UpdateValue(dlmsManager);
            if (response == null) return null;
            if (!response.IsOk) return null;
            // Resolves to the list overload, which uses only the first captured record.
            return Parse(dlmsManager, profile.Result);
        }
        /// <inheritdoc/>
        public async Task<CurrentQualityModel?> ReadCurrentQuality(DlmsManager dlmsManager)
        {
            // One model is filled in place by every read below, in a fixed order. A register
            // missing from the object list is skipped and leaves its property as the model set it.
            // The first Read that returns false abandons the model and returns null.
            CurrentQualityModel currentQualityModel = new();

            DlmsNumberRegister? zeroUnsimmetryCoefficient = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ZeroUnsimmetryCoefficient);
            if (zeroUnsimmetryCoefficient != null)
            {
                // Read is handed the model's target property to fill. A false result stops the
                // method here, so none of the later registers are requested.
                if (!await zeroUnsimmetryCoefficient.Read(dlmsManager, currentQualityModel.ZeroUnsimmetryCoefficient)) return null;
            }

            DlmsNumberRegister? reverseUnsimmetryCoefficient = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ReverseUnsimmetryCoefficient);

            if (reverseUnsimmetryCoefficient != null)
            {
                if (!await reverseUnsimmetryCoefficient.Read(dlmsManager, currentQualityModel.ReverseUnsimmetryCoefficient)) return null;
            }

            DlmsNumberRegister? shortFlickerPhaseA = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ShortFlickerPhaseA);
            if (shortFlickerPhaseA != null)
            {
                if (!await shortFlickerPhaseA.Read(dlmsManager, currentQualityModel.ShortFlickerPhaseA)) return null;
            }

            DlmsNumberRegister? shortFlickerPhaseB = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ShortFlickerPhaseB);
            if (shortFlickerPhaseB != null)
            {
                if (!await shortFlickerPhaseB.Read(dlmsManager, currentQualityModel.ShortFlickerPhaseB)) return null;
            }

            DlmsNumberRegister? shortFlickerPhaseC = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.ShortFlickerPhaseC);
            if (shortFlickerPhaseC != null)
            {
                if (!await shortFlickerPhaseC.Read(dlmsManager, currentQualityModel.ShortFlickerPhaseC)) return null;
            }

            DlmsNumberRegister? longFlickerPhaseA = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LongFlickerPhaseA);
            if (longFlickerPhaseA != null)
            {
                if (!await longFlickerPhaseA.Read(dlmsManager, currentQualityModel.LongFlickerPhaseA)) return null;
            }

            DlmsNumberRegister? longFlickerPhaseB = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LongFlickerPhaseB);
            if (longFlickerPhaseB != null)
            {
                if (!await longFlickerPhaseB.Read(dlmsManager, currentQualityModel.LongFlickerPhaseB)) return null;
            }

            DlmsNumberRegister? longFlickerPhaseC = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LongFlickerPhaseC);
            if (longFlickerPhaseC != null)
            {
                if (!await longFlickerPhaseC.Read(dlmsManager, currentQualityModel.LongFlickerPhaseC)) return null;
            }

            DlmsNumberRegister? positiveDeviationPhaseA = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.PositiveDeviationPhaseA);
            if (positiveDeviationPhaseA != null)
            {
                if (!await positiveDeviationPhaseA.Read(dlmsManager, currentQualityModel.PositiveDeviationPhaseA)) return null;
            }

            DlmsNumberRegister? positiveDeviationPhaseB = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.PositiveDeviationPhaseB);
            if (positiveDeviationPhaseB != null)
            {
                if (!await positiveDeviationPhaseB.Read(dlmsManager, currentQualityModel.PositiveDeviationPhaseB)) return null;
            }

            DlmsNumberRegister? positiveDeviationPhaseC = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.PositiveDeviationPhaseC);
            if (positiveDeviationPhaseC != null)
            {
                if (!await positiveDeviationPhaseC.Read(dlmsManager, currentQualityModel.PositiveDeviationPhaseC)) return null;
            }

            DlmsNumberRegister? negativeDeviationPhaseA = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.NegativeDeviationPhaseA);
            if (negativeDeviationPhaseA != null)
            {
                if (!await negativeDeviationPhaseA.Read(dlmsManager, currentQualityModel.NegativeDeviationPhaseA)) return null;
            }

            DlmsNumberRegister? negativeDeviationPhaseB = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.NegativeDeviationPhaseB);
            if (negativeDeviationPhaseB != null)
            {
                if (!await negativeDeviationPhaseB.Read(dlmsManager, currentQualityModel.NegativeDeviationPhaseB)) return null;
            }

            DlmsNumberRegister? negativeDeviationPhaseC = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.NegativeDeviationPhaseC);
            if (negativeDeviationPhaseC != null)
            {
                if (!await negativeDeviationPhaseC.Read(dlmsManager, currentQualityModel.NegativeDeviationPhaseC)) return null;
            }

            // The local is named reactiveStat, but its value lands in CurrentReactive.
            DlmsNumberRegister? reactiveStat = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.CurrentReactive);
            if (reactiveStat != null)
            {
                if (!await reactiveStat.Read(dlmsManager, currentQualityModel.CurrentReactive)) return null;
            }

            DlmsNumberRegister? currentDuration = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.CurrentDuration);
            if (currentDuration != null)
            {
                if (!await currentDuration.Read(dlmsManager, currentQualityModel.CurrentDuration)) return null;
            }

            DlmsNumberRegister? frequencyDeviation = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.FrequencyDeviation);
            if (frequencyDeviation != null)
            {
                if (!await frequencyDeviation.Read(dlmsManager, currentQualityModel.FrequencyDeviation)) return null;
            }

            DlmsNumberRegister? highZoneDuration = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.HighZoneDuration);
            if (highZoneDuration != null)
            {
                if (!await highZoneDuration.Read(dlmsManager, currentQualityModel.HighZoneDuration)) return null;
            }

            DlmsNumberRegister? lowZoneDuration = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LowZoneDuration);
            if (lowZoneDuration != null)
            {
                if (!await lowZoneDuration.Read(dlmsManager, currentQualityModel.LowZoneDuration)) return null;
            }

            DlmsNumberRegister? lowZoneMaxValue = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LowZoneMaxValue);
            if (lowZoneMaxValue != null)
            {
                if (!await lowZoneMaxValue.Read(dlmsManager, currentQualityModel.LowZoneMaxValue)) return null;
            }

            DlmsNumberRegister? highZoneMaxValue = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.HighZoneMaxValue);
            if (highZoneMaxValue != null)
            {
                if (!await highZoneMaxValue.Read(dlmsManager, currentQualityModel.HighZoneMaxValue)) return null;
            }

            // The day zone is a byte data object rather than a number register, so it is read
            // through its Value's Read, which receives the owning object as well as the manager.
            var currentDayZone = dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.CurrentDayZone);
            if (currentDayZone != null)
            {
                if (!await currentDayZone.Value.Read(currentDayZone, dlmsManager, currentQualityModel.CurrentDayZone)) return null;
            }

            // Reached only when every register that was found also read successfully.
            return currentQualityModel;

        }



        /// <summary>
        /// Метод пасинга Дополнительных Качественных показателей
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="values">Значения на входе</param>
        /// <param name="harmonicNumber">Номер гармоники</param>
        /// <returns></returns>
        public static Harmonic? Parse(DlmsManager instance, Dictionary<DlmsCaptureObjectStructure, object> values, int harmonicNumber)
        {
            // Fetches the phase objects for this harmonic. A number with no table entry throws
            // here instead of returning null.
            var param = _parameters[harmonicNumber];
            // GetValue resolves each phase's object against the captured record and yields it as a
            // ScalableValue, or null when it cannot.
            var phaseA = values.GetValue<ScalableValue>(instance, param.PhaseA);
            var phaseB = values.GetValue<ScalableValue>(instance, param.PhaseB);
            var phaseC = values.GetValue<ScalableValue>(instance, param.PhaseC);
            // All three phases are required. If any one is missing, the whole harmonic is reported
            // as null.
            if (phaseA == null || phaseB == null || phaseC == null) return null;
            // Each phase's Scaler is raised by 2 before DoubleValue is taken. Under the DLMS
            // convention that a scaler is a power-of-ten exponent, this multiplies the result by
            // 100. For example, a raw 123 with scaler -2 becomes scaler 0, giving 123 instead of
            // 1.23. The change is made on the ScalableValue objects themselves.
            phaseA.Scaler += 2;
            phaseB.Scaler += 2;
            phaseC.Scaler += 2;
            if (phaseA != null && phaseB != null && phaseC != null)
                return new()
                {
                    Number = harmonicNumber,
                    PhaseA = phaseA.DoubleValue,
                    PhaseB = phaseB.DoubleValue,
                    PhaseC = phaseC.DoubleValue
                };
            return null;
        }
        /// <summary>
        /// Метод парсинга списка мгновенных усредненных значений показателей качества электроэнергии
        /// </summary>        
        /// <param name="instance"></param>
        /// <param name="values">Значения</param>
        /// <returns></returns>
        public static CurrentHarmonicProfile? Parse(DlmsManager instance, List<Dictionary<DlmsCaptureObjectStructure, object>>? values)
        {
            // A null profile result and an empty one both produce null.
            if (values == null) return null;
            // Only the first captured record is parsed; any further rows are ignored.
            var value = values.FirstOrDefault();
            if (value == null) return null;
            // The capacity is 40, although the loop adds 39 entries (harmonics 2 through 40).
            var harmonics = new List<Harmonic>(40);
            // Builds the harmonics in ascending order, so Harmonics[0] is harmonic 2 and
            // Harmonics[38] is harmonic 40.
            for (int i = 2; i <= 40; i++)
            {
                var harmonic = Parse(instance, value, i);
                // A single unreadable harmonic discards the whole profile rather than leaving a
                // gap in the list.
                if (harmonic == null) return null;
                harmonics.Add(harmonic);
            }
            // The sum entry under key 0 is parsed after the individual harmonics. It goes into
            // SummHarmonic and is not added to Harmonics, and if it is missing the profile is null
            // as well.
            var summHarmonic = Parse(instance, value, 0);
            if (summHarmonic == null) return null;
            return new() { Harmonics = harmonics, SummHarmonic = summHarmonic };
        }
    }
}
