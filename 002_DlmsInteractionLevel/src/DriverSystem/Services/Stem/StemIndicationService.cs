/*
 * Translates between the meter's one-byte indication codes and the IndicationMode enum, and reads
 * and writes the meter's indication settings through a DlmsManager: a switch time plus the display
 * modes of five numbered cycles. The static constructor builds the code-to-mode table by hand,
 * derives the reverse table from it, and maps each cycle number to the object that holds that
 * cycle's codes. Read fetches the switch time and then each cycle's code array, translating codes
 * into modes. Write does the reverse, translating modes back into codes cycle by cycle, and stops
 * after the first empty cycle. Both methods skip objects the manager does not return and give up
 * at the first failed read or write.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

/// <summary>
/// Holds no instance state; every table is static and built once, so all instances share the same
/// mappings.
/// </summary>
public class StemIndicationService : IIndicationService
{
    /// <summary>
    /// Meter code to mode. Codes absent from this table, such as 0x18 or 0x31 to 0x36, have no
    /// mode: Map returns null for them and Read turns them into IndicationMode.Unknown.
    /// </summary>
    private static readonly Dictionary<byte, IndicationMode> _stemIndicationToStandartModeMap;
    /// <summary>
    /// Mode to meter code, filled only by inverting the table above, so it has exactly the same
    /// entries reversed and no entry for IndicationMode.Unknown.
    /// </summary>
    private static readonly Dictionary<IndicationMode, byte> _standartModeToStemIndicationMap;
    /// <summary>
    /// Cycle number (1 to 5) to the object holding that cycle's array of codes; Write depends on
    /// these keys being contiguous from 1.
    /// </summary>
    private static readonly Dictionary<byte, SpodesObject> _cycles;
    
    static StemIndicationService()
    {
        // A collection initializer calls Add for each entry, so a repeated code here throws during
        // static construction and makes the type unusable; because the reverse table is derived,
        // adding a code here also makes its mode writable.
        _stemIndicationToStandartModeMap = new()
        {
            { 0x00, IndicationMode.AccumulatedEnergyAPlusT1 },
            { 0x01, IndicationMode.AccumulatedEnergyAPlusT2 },
            { 0x02, IndicationMode.AccumulatedEnergyAPlusT3 },
            { 0x03, IndicationMode.AccumulatedEnergyAPlusT4 },
            { 0x04, IndicationMode.AccumulatedEnergyAPlusT5 },
            { 0x05, IndicationMode.AccumulatedEnergyAPlusT6 },
            { 0x06, IndicationMode.AccumulatedEnergyAPlusT7 },
            { 0x07, IndicationMode.AccumulatedEnergyAPlusT8 },
            
            { 0x08, IndicationMode.AccumulatedEnergyAMinusT1 },
            { 0x09, IndicationMode.AccumulatedEnergyAMinusT2 },
            { 0x0A, IndicationMode.AccumulatedEnergyAMinusT3 },
            { 0x0B, IndicationMode.AccumulatedEnergyAMinusT4 },
            { 0x0C, IndicationMode.AccumulatedEnergyAMinusT5 },
            { 0x0D, IndicationMode.AccumulatedEnergyAMinusT6 },
            { 0x0E, IndicationMode.AccumulatedEnergyAMinusT7 },
            { 0x0F, IndicationMode.AccumulatedEnergyAMinusT8 },
            
            { 0x10, IndicationMode.AccumulatedEnergyAAbsT1 },
            { 0x11, IndicationMode.AccumulatedEnergyAAbsT2 },
            { 0x12, IndicationMode.AccumulatedEnergyAAbsT3 },
            { 0x13, IndicationMode.AccumulatedEnergyAAbsT4 },
            { 0x14, IndicationMode.AccumulatedEnergyAAbsT5 },
            { 0x15, IndicationMode.AccumulatedEnergyAAbsT6 },
            { 0x16, IndicationMode.AccumulatedEnergyAAbsT7 },
            { 0x17, IndicationMode.AccumulatedEnergyAAbsT8 },
            
            { 0x19, IndicationMode.AccumulatedEnergyRPlusT1 },
            { 0x1A, IndicationMode.AccumulatedEnergyRPlusT2 },
            { 0x1B, IndicationMode.AccumulatedEnergyRPlusT3 },
            { 0x1C, IndicationMode.AccumulatedEnergyRPlusT4 },
            { 0x1D, IndicationMode.AccumulatedEnergyRPlusT5 },
            { 0x1E, IndicationMode.AccumulatedEnergyRPlusT6 },
            { 0x1F, IndicationMode.AccumulatedEnergyRPlusT7 },
            { 0x20, IndicationMode.AccumulatedEnergyRPlusT8 },
            
            { 0x21, IndicationMode.AccumulatedEnergyRMinusT1 },
            { 0x22, IndicationMode.AccumulatedEnergyRMinusT2 },
            { 0x23, IndicationMode.AccumulatedEnergyRMinusT3 },
            { 0x24, IndicationMode.AccumulatedEnergyRMinusT4 },
            { 0x25, IndicationMode.AccumulatedEnergyRMinusT5 },
            { 0x26, IndicationMode.AccumulatedEnergyRMinusT6 },
            { 0x27, IndicationMode.AccumulatedEnergyRMinusT7 },
            { 0x28, IndicationMode.AccumulatedEnergyRMinusT8 },
            
            { 0x29, IndicationMode.AccumulatedEnergyRAbsT1 },
            { 0x2A, IndicationMode.AccumulatedEnergyRAbsT2 },
            { 0x2B, IndicationMode.AccumulatedEnergyRAbsT3 },
            { 0x2C, IndicationMode.AccumulatedEnergyRAbsT4 },
            { 0x2D, IndicationMode.AccumulatedEnergyRAbsT5 },
            { 0x2E, IndicationMode.AccumulatedEnergyRAbsT6 },
            { 0x2F, IndicationMode.AccumulatedEnergyRAbsT7 },
            { 0x30, IndicationMode.AccumulatedEnergyRAbsT8 },

            { 0x37, IndicationMode.TotalAccumulatedEnergyAPlus },
            { 0x38, IndicationMode.TotalAccumulatedEnergyAMinus },
            { 0x39, IndicationMode.TotalAccumulatedEnergyAAbs },
            { 0x3A, IndicationMode.TotalAccumulatedEnergyRPlus },
            { 0x3B, IndicationMode.TotalAccumulatedEnergyRMinus },
            { 0x3C, IndicationMode.TotalAccumulatedEnergyRAbs },

            { 0x46, IndicationMode.ActivePowerPhase1 },
            { 0x47, IndicationMode.ActivePowerPhase1Avg },
            { 0x48, IndicationMode.ActivePowerPhase1Max },
            
            { 0x5A, IndicationMode.ActivePowerPhase2 },
            { 0x5B, IndicationMode.ActivePowerPhase2Avg },
            { 0x5C, IndicationMode.ActivePowerPhase2Max },
            
            { 0x6E, IndicationMode.ActivePowerPhase3 },
            { 0x6F, IndicationMode.ActivePowerPhase3Avg },
            { 0x70, IndicationMode.ActivePowerPhase3Max },
            
            { 0x82, IndicationMode.ActivePowerSumm },

            { 0x49, IndicationMode.ReactivePowerPhase1 },
            { 0x4A, IndicationMode.ReactivePowerPhase1Avg },
            { 0x4B, IndicationMode.ReactivePowerPhase1Max },
            
            { 0x5D, IndicationMode.ReactivePowerPhase2 },
            { 0x5E, IndicationMode.ReactivePowerPhase2Avg },
            { 0x5F, IndicationMode.ReactivePowerPhase2Max },
            
            { 0x71, IndicationMode.ReactivePowerPhase3 },
            { 0x72, IndicationMode.ReactivePowerPhase3Avg },
            { 0x73, IndicationMode.ReactivePowerPhase3Max },
            
            { 0x83, IndicationMode.ReactivePowerSumm },

            { 0x4C, IndicationMode.FullPowerPhase1 },
            { 0x4D, IndicationMode.FullPowerPhase1Avg },
            { 0x4E, IndicationMode.FullPowerPhase1Max },
            
            { 0x60, IndicationMode.FullPowerPhase2 },
            { 0x61, IndicationMode.FullPowerPhase2Avg },
            { 0x62, IndicationMode.FullPowerPhase2Max },
            
            { 0x74, IndicationMode.FullPowerPhase3 },
            { 0x75, IndicationMode.FullPowerPhase3Avg },
            { 0x76, IndicationMode.FullPowerPhase3Max },
            
            { 0x84, IndicationMode.FullPowerSumm },

            { 0x4F, IndicationMode.PowerFactorPhase1 },
            { 0x63, IndicationMode.PowerFactorPhase2 },
            { 0x77, IndicationMode.PowerFactorPhase3 },
            { 0x85, IndicationMode.PowerFactorSumm },
            
            { 0x50, IndicationMode.TgPhase1 },
            { 0x64, IndicationMode.TgPhase2 },
            { 0x78, IndicationMode.TgPhase3 },
            { 0x86, IndicationMode.TgSumm },
            
            { 0x51, IndicationMode.CurrentPhaseVoltagePhase1 },
            { 0x65, IndicationMode.CurrentPhaseVoltagePhase2 },
            { 0x79, IndicationMode.CurrentPhaseVoltagePhase3 },
            
            { 0x52, IndicationMode.CurrentPhaseAmperagePhase1 },
            { 0x66, IndicationMode.CurrentPhaseAmperagePhase2 },
            { 0x7A, IndicationMode.CurrentPhaseAmperagePhase3 },

            { 0x87, IndicationMode.AverageAPlusCurrentHalfHour },
            { 0x88, IndicationMode.AverageAMinusCurrentHalfHour },
            { 0x89, IndicationMode.AverageRPlusCurrentHalfHour },
            { 0x8A, IndicationMode.AverageRMinusCurrentHalfHour },
            { 0x8B, IndicationMode.MaxAPlusCurrentHalfHour },
            { 0x8C, IndicationMode.MaxAMinusCurrentHalfHour },
            { 0x8D, IndicationMode.MaxRPlusCurrentHalfHour },
            { 0x8E, IndicationMode.MaxRMinusCurrentHalfHour },

            { 0x91, IndicationMode.Frequency },
            { 0x92, IndicationMode.Temperature },
            { 0x93, IndicationMode.Date },
            { 0x94, IndicationMode.Time },
            { 0x95, IndicationMode.BatteryVoltage },
            
            { 0x97, IndicationMode.EventsFromNetworkQualityEventProfile },
            { 0x98, IndicationMode.EventsFromAccessEventProfile },
            { 0x99, IndicationMode.EventsFromSelfDiagnosticEventProfile },
            { 0x9B, IndicationMode.PhaseSequence },
            { 0x9C, IndicationMode.CurrentQuadrant },
            
            { 0xAF, IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT1 },
            { 0xB0, IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT2 },
            { 0xB1, IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT3 },
            { 0xB2, IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT4 },
            { 0xB3, IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT5 },
            { 0xB4, IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT6 },
            { 0xB5, IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT7 },
            { 0xB6, IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT8 },
            
            { 0xB7, IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT1 },
            { 0xB8, IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT2 },
            { 0xB9, IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT3 },
            { 0xBA, IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT4 },
            { 0xBB, IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT5 },
            { 0xBC, IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT6 },
            { 0xBD, IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT7 },
            { 0xBE, IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT8 },

            { 0xBF, IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT1 },
            { 0xC0, IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT2 },
            { 0xC1, IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT3 },
            { 0xC2, IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT4 },
            { 0xC3, IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT5 },
            { 0xC4, IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT6 },
            { 0xC5, IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT7 },
            { 0xC6, IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT8 },
            
            { 0xC7, IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT1 },
            { 0xC8, IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT2 },
            { 0xC9, IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT3 },
            { 0xCA, IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT4 },
            { 0xCB, IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT5 },
            { 0xCC, IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT6 },
            { 0xCD, IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT7 },
            { 0xCE, IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT8 },

            { 0xCF, IndicationMode.ConsumptionAPlusAtBeginningOfCurrentBillingPeriod },
            { 0xD0, IndicationMode.ConsumptionAPlusAtBeginningOf1BillingPeriod },
            { 0xD1, IndicationMode.ConsumptionAPlusAtBeginningOf2BillingPeriod },
            { 0xD2, IndicationMode.ConsumptionAPlusAtBeginningOf3BillingPeriod },
            { 0xD3, IndicationMode.ConsumptionAPlusAtBeginningOf4BillingPeriod },
            { 0xD4, IndicationMode.ConsumptionAPlusAtBeginningOf5BillingPeriod },
            { 0xD5, IndicationMode.ConsumptionAPlusAtBeginningOf6BillingPeriod },
            { 0xD6, IndicationMode.ConsumptionAPlusAtBeginningOf7BillingPeriod },
            { 0xD7, IndicationMode.ConsumptionAPlusAtBeginningOf8BillingPeriod },
            { 0xD8, IndicationMode.ConsumptionAPlusAtBeginningOf9BillingPeriod },
            { 0xD9, IndicationMode.ConsumptionAPlusAtBeginningOf10BillingPeriod },
            { 0xDA, IndicationMode.ConsumptionAPlusAtBeginningOf11BillingPeriod },
            
            { 0xDB, IndicationMode.ConsumptionAMinusAtBeginningOfCurrentBillingPeriod },
            { 0xDC, IndicationMode.ConsumptionAMinusAtBeginningOf1BillingPeriod },
            { 0xDD, IndicationMode.ConsumptionAMinusAtBeginningOf2BillingPeriod },
            { 0xDE, IndicationMode.ConsumptionAMinusAtBeginningOf3BillingPeriod },
            { 0xDF, IndicationMode.ConsumptionAMinusAtBeginningOf4BillingPeriod },
            { 0xE0, IndicationMode.ConsumptionAMinusAtBeginningOf5BillingPeriod },
            { 0xE1, IndicationMode.ConsumptionAMinusAtBeginningOf6BillingPeriod },
            { 0xE2, IndicationMode.ConsumptionAMinusAtBeginningOf7BillingPeriod },
            { 0xE3, IndicationMode.ConsumptionAMinusAtBeginningOf8BillingPeriod },
            { 0xE4, IndicationMode.ConsumptionAMinusAtBeginningOf9BillingPeriod },
            { 0xE5, IndicationMode.ConsumptionAMinusAtBeginningOf10BillingPeriod },
            { 0xE6, IndicationMode.ConsumptionAMinusAtBeginningOf11BillingPeriod },

            { 0xE7, IndicationMode.ConsumptionRPlusAtBeginningOfCurrentBillingPeriod },
            { 0xE8, IndicationMode.ConsumptionRPlusAtBeginningOf1BillingPeriod },
            { 0xE9, IndicationMode.ConsumptionRPlusAtBeginningOf2BillingPeriod },
            { 0xEA, IndicationMode.ConsumptionRPlusAtBeginningOf3BillingPeriod },
            { 0xEB, IndicationMode.ConsumptionRPlusAtBeginningOf4BillingPeriod },
            { 0xEC, IndicationMode.ConsumptionRPlusAtBeginningOf5BillingPeriod },
            { 0xED, IndicationMode.ConsumptionRPlusAtBeginningOf6BillingPeriod },
            { 0xEE, IndicationMode.ConsumptionRPlusAtBeginningOf7BillingPeriod },
            { 0xEF, IndicationMode.ConsumptionRPlusAtBeginningOf8BillingPeriod },
            { 0xF0, IndicationMode.ConsumptionRPlusAtBeginningOf9BillingPeriod },
            { 0xF1, IndicationMode.ConsumptionRPlusAtBeginningOf10BillingPeriod },
            { 0xF2, IndicationMode.ConsumptionRPlusAtBeginningOf11BillingPeriod },

            { 0xF3, IndicationMode.ConsumptionRMinusAtBeginningOfCurrentBillingPeriod },
            { 0xF4, IndicationMode.ConsumptionRMinusAtBeginningOf1BillingPeriod },
            { 0xF5, IndicationMode.ConsumptionRMinusAtBeginningOf2BillingPeriod },
            { 0xF6, IndicationMode.ConsumptionRMinusAtBeginningOf3BillingPeriod },
            { 0xF7, IndicationMode.ConsumptionRMinusAtBeginningOf4BillingPeriod },
            { 0xF8, IndicationMode.ConsumptionRMinusAtBeginningOf5BillingPeriod },
            { 0xF9, IndicationMode.ConsumptionRMinusAtBeginningOf6BillingPeriod },
            { 0xFA, IndicationMode.ConsumptionRMinusAtBeginningOf7BillingPeriod },
            { 0xFB, IndicationMode.ConsumptionRMinusAtBeginningOf8BillingPeriod },
            { 0xFC, IndicationMode.ConsumptionRMinusAtBeginningOf9BillingPeriod },
            { 0xFD, IndicationMode.ConsumptionRMinusAtBeginningOf10BillingPeriod },
            { 0xFE, IndicationMode.ConsumptionRMinusAtBeginningOf11BillingPeriod },
        };

        // Built after the forward table because it is derived from it; changing this order would
        // leave it empty.
        _standartModeToStemIndicationMap = new();
        // Add throws on a repeated mode, so each IndicationMode may appear under only one code in
        // the forward table. For example, the entry 0x00 → AccumulatedEnergyAPlusT1 becomes
        // AccumulatedEnergyAPlusT1 → 0x00.
        foreach ((byte key, IndicationMode value) in _stemIndicationToStandartModeMap)
        {
            _standartModeToStemIndicationMap.Add(value, key);
        }

        // Write indexes this table with cycleIndex + 1 for cycleIndex from 0 up to Count − 1, so a
        // gap in the keys would make that lookup throw KeyNotFoundException.
        _cycles = new()
        {
            { 0x01, SpodesObject.StemIndicationCycle1 },
            { 0x02, SpodesObject.StemIndicationCycle2 },
            { 0x03, SpodesObject.StemIndicationCycle3 },
            { 0x04, SpodesObject.StemIndicationCycle4 },
            { 0x05, SpodesObject.StemIndicationCycle5 },
        };
    }

    /// <summary>
    /// Returns the mode for a known code and null for anything else. For example, Map(0x37) gives
    /// TotalAccumulatedEnergyAPlus and Map(0x18) gives null.
    /// </summary>
    public IndicationMode? Map(byte mode)
    {
        return _stemIndicationToStandartModeMap.ContainsKey(mode)
            ? _stemIndicationToStandartModeMap[mode]
            : null;
    }
    
    /// <summary>
    /// Returns null as soon as any read fails, so a partially filled model is never returned. An
    /// object the manager does not return is skipped, and the model keeps its default for that
    /// part.
    /// </summary>
    public async Task<IndicationModel?> Read(DlmsManager dlmsManager)
    {
        // Receives the switch time directly and one entry per cycle in Modes.Value.
        IndicationModel model = new();

        // A null here means the manager has no such object; the switch time is then left as the
        // model's default rather than treated as an error.
        DlmsData<byte>? switchTimeObject = dlmsManager.Objects.GetObject<DlmsData<byte>>(
            SpodesObject.IndicationSwitchTime);
        
        // Read reports success as a bool and writes the value into model.SwitchTime; false aborts
        // the whole operation with null.
        if (switchTimeObject != null && 
            !await switchTimeObject.Value.Read(switchTimeObject, dlmsManager, model.SwitchTime))
        {
            return null;
        }
        
        // Each cycle is stored under its own key, so the order in which the dictionary is
        // enumerated does not affect the result.
        foreach (KeyValuePair<byte, SpodesObject> cycle in _cycles)
        {
            // Looked up with the byte-array type because each cycle object holds a sequence of
            // one-byte codes.
            DlmsData<byte[]>? dataObject = dlmsManager.Objects.GetObject<DlmsData<byte[]>>(cycle.Value);
            // Created fresh for each cycle, so a value from one cycle cannot leak into the next.
            MeterValue<byte[]> cycleModesModel = new();

            // As with the switch time, a missing object is skipped, but a failed read ends Read
            // with null even if earlier cycles were read.
            if (dataObject != null && 
                !await dataObject.Value.Read(dataObject, dlmsManager, cycleModesModel))
            {
                return null;
            }
                
            // Unlisted codes become Unknown rather than being dropped, so positions in the array
            // line up with the meter's codes. For example, bytes {0x00, 0x18, 0x91} give
            // {AccumulatedEnergyAPlusT1, Unknown, Frequency}. A null value, as when the object was
            // skipped, gives an empty array.
            IndicationMode[] modes = cycleModesModel.Value?.Select(mode =>
                _stemIndicationToStandartModeMap.ContainsKey(mode)
                    ? _stemIndicationToStandartModeMap[mode]
                    : IndicationMode.Unknown).ToArray() ?? Array.Empty<IndicationMode>();
                
            // The indexer adds the cycle or overwrites an existing entry under the same key.
            model.Modes.Value[cycle.Key] = modes;
        }

        return model;
    }

    /// <summary>
    /// Writes the switch time first and then cycles 1, 2, … in order. It returns false at the first
    /// failure or at the first mode with no meter code. Writes that already succeeded are not
    /// undone. It returns true when the loop finishes or stops at an empty cycle.
    /// </summary>
    public async Task<bool> Write(DlmsManager dlmsManager, IndicationModel model)
    {
        // A null object means the manager has no such object, so the switch time is skipped rather
        // than causing a failure.
        DlmsData<byte>? switchTimeObject = dlmsManager.Objects.GetObject<DlmsData<byte>>(
            SpodesObject.IndicationSwitchTime);
        // A false result from WriteIfAvailable ends Write before any cycle is touched.
        if (switchTimeObject != null && 
            !await switchTimeObject.Value.WriteIfAvailable(switchTimeObject, dlmsManager, model.SwitchTime))
        {
            return false;
        }
        
        // Sorting by key makes position i in this array belong to cycle i + 1, which the loop's
        // index arithmetic relies on.
        SpodesObject[] cycles = _cycles
            .OrderBy(x => x.Key).Select(x => x.Value).ToArray();
        // A byte is wide enough because there are only five cycles.
        byte cycleIndex = 0;
        
        // Runs once per cycle unless an empty cycle ends it early.
        while (cycleIndex < cycles.Length)
        {
            // A cycle the model does not contain is treated as an empty list of modes.
            IndicationMode[] modeModel = model.Modes.Value.ContainsKey((byte)(cycleIndex + 1))
                ? model.Modes.Value[(byte)(cycleIndex + 1)]
                : Array.Empty<IndicationMode>();

            // Every mode must have a meter code, or Write returns false for this cycle.
            // IndicationMode.Unknown has none, so a model from Read that contains unknown codes
            // cannot be written back unchanged.
            if (modeModel.Any(mode => !_standartModeToStemIndicationMap.ContainsKey(mode)))
            {
                // The switch time and earlier cycles have already been written when this happens;
                // nothing for the current cycle is sent.
                return false;
            }

            // Safe to index directly because the check above ensured every mode has a code. For
            // example, {Frequency, Time} gives {0x91, 0x94}.
            byte[] cycleModes = modeModel
                .Select(mode => _standartModeToStemIndicationMap[mode]).ToArray();
                
            // Wraps the same array that is assigned to the object's Value below, so both carry
            // identical bytes.
            MeterValue<byte[]> cycleModesModel = new(cycleModes);
            // Uses the key cycleIndex + 1 directly rather than the sorted array, which gives the
            // same object only while the keys are contiguous from 1.
            DlmsData<byte[]>? dataObject = dlmsManager.Objects.GetObject<DlmsData<byte[]>>(_cycles[(byte)(cycleIndex + 1)]);
            // If the manager lacks this cycle's object, the cycle is silently skipped but the loop
            // continues.
            if (dataObject != null)
            {
                // The object's own value is updated before the write call, so it reflects the new
                // codes even if the write then fails.
                dataObject.Value.Value = cycleModes;
                // A failed write ends Write with false and leaves later cycles unwritten.
                if (!await dataObject.Value.WriteIfAvailable(dataObject, dlmsManager, cycleModesModel))
                {
                    return false;
                }
            }

            // An empty cycle is still written, as an empty array, when its object exists, and then
            // the loop stops. For example, a model with cycles 1 and 3 but no cycle 2 writes cycle
            // 1, writes an empty cycle 2, and never writes cycle 3.
            if (modeModel.Length == 0)
            {
                break;
            }

            // Moves on to the next cycle number; the loop condition ends it after the last cycle.
            cycleIndex++;
        }

        // Reached when all cycles were processed or the loop stopped at an empty cycle without any
        // failure.
        return true;
    }
}
