/*
 * Turns rows read from a meter profile into flat PqpProfileRecord objects holding per-phase
 * voltages, voltage deviations, currents, powers, two unbalance coefficients and a timestamp.
 * Parse walks each row dictionary and looks up each value by a SpodesObject code, passing the
 * MeterManager's Manager with every lookup. It unwraps each value to a double and hands all 27
 * values to the constructor, which also derives the Date text. Copy reuses that constructor, so a
 * copy recomputes Date from DateTime instead of taking the stored string.
 */
using System;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.Extensions;
using System.Collections.Generic;

namespace PrinoFen.Managers.Services.Quality;

/// <summary>
/// One captured row. Every property has a public setter and nothing validates assigned values, so
/// callers can change any field after construction.
/// </summary>
public class PqpProfileRecord
{
    public double VoltageA { get; set; }
    public double VoltageB { get; set; }
    public double VoltageC { get; set; }
    public double InterphaseVoltageAb { get; set; }
    public double InterphaseVoltageBc { get; set; }
    public double InterphaseVoltageCa { get; set; }

    public double PositiveVoltageDeviationA { get; set; }
    public double PositiveVoltageDeviationB { get; set; }
    public double PositiveVoltageDeviationC { get; set; }
    public double NegativeVoltageDeviationA { get; set; }
    public double NegativeVoltageDeviationB { get; set; }
    public double NegativeVoltageDeviationC { get; set; }

    public double AmperageA { get; set; }
    public double AmperageB { get; set; }
    public double AmperageC { get; set; }
    public double ActivePowerA { get; set; }
    public double ActivePowerB { get; set; }
    public double ActivePowerC { get; set; }
    public double ReactivePowerA { get; set; }
    public double ReactivePowerB { get; set; }
    public double ReactivePowerC { get; set; }
    public double FullPowerA { get; set; }
    public double FullPowerB { get; set; }
    public double FullPowerC { get; set; }
    public double ZeroVoltageUnbalanceCoefficient { get; set; }
    public double ReverseVoltageUnbalanceCoefficient { get; set; }
    /// <summary>
    /// Kept in step with DateTime only by the constructor; assigning either property later leaves
    /// the other unchanged.
    /// </summary>
    public string Date { get; set; }
    /// <summary>
    /// Excluded from System.Text.Json output, so Date is the only timestamp a serialized record
    /// carries.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public DateTime DateTime { get; set; }

    /// <summary>
    /// Stores each argument as given, with no range checks and no unit conversion; any scaling must
    /// already be done by the caller, as Parse does for the two unbalance coefficients.
    /// </summary>
    public PqpProfileRecord(double voltageA, double voltageB, double voltageC, double interphaseVoltageAb,
        double interphaseVoltageBc, double interphaseVoltageCa, double positiveVoltageDeviationA,
        double positiveVoltageDeviationB, double positiveVoltageDeviationC, double negativeVoltageDeviationA,
        double negativeVoltageDeviationB, double negativeVoltageDeviationC, double amperageA, double amperageB,
        double amperageC, double activePowerA, double activePowerB, double activePowerC, double reactivePowerA,
        double reactivePowerB, double reactivePowerC, double fullPowerA, double fullPowerB, double fullPowerC,
        double zeroVoltageUnbalanceCoefficient, double reverseVoltageUnbalanceCoefficient, DateTime date)
    {
        VoltageA = voltageA;
        VoltageB = voltageB;
        VoltageC = voltageC;
        InterphaseVoltageAb = interphaseVoltageAb;
        InterphaseVoltageBc = interphaseVoltageBc;
        InterphaseVoltageCa = interphaseVoltageCa;
        PositiveVoltageDeviationA = positiveVoltageDeviationA;
        PositiveVoltageDeviationB = positiveVoltageDeviationB;
        PositiveVoltageDeviationC = positiveVoltageDeviationC;
        NegativeVoltageDeviationA = negativeVoltageDeviationA;
        NegativeVoltageDeviationB = negativeVoltageDeviationB;
        NegativeVoltageDeviationC = negativeVoltageDeviationC;
        AmperageA = amperageA;
        AmperageB = amperageB;
        AmperageC = amperageC;
        ActivePowerA = activePowerA;
        ActivePowerB = activePowerB;
        ActivePowerC = activePowerC;
        ReactivePowerA = reactivePowerA;
        ReactivePowerB = reactivePowerB;
        ReactivePowerC = reactivePowerC;
        FullPowerA = fullPowerA;
        FullPowerB = fullPowerB;
        FullPowerC = fullPowerC;
        ZeroVoltageUnbalanceCoefficient = zeroVoltageUnbalanceCoefficient;
        ReverseVoltageUnbalanceCoefficient = reverseVoltageUnbalanceCoefficient;
        DateTime = date;
        // The "G" format follows the current culture, so the same instant yields different Date
        // text on machines with different culture settings.
        Date = date.ToString("G");
    }

    /// <summary>
    /// Returns a new instance with the same numbers and DateTime. Date is rebuilt rather than
    /// copied, so a Date string changed after construction is not carried over, and its formatting
    /// follows the culture in effect when Copy runs.
    /// </summary>
    public PqpProfileRecord Copy()
    {
        return new PqpProfileRecord(VoltageA, VoltageB, VoltageC, InterphaseVoltageAb, InterphaseVoltageBc,
            InterphaseVoltageCa, PositiveVoltageDeviationA, PositiveVoltageDeviationB, PositiveVoltageDeviationC,
            NegativeVoltageDeviationA, NegativeVoltageDeviationB, NegativeVoltageDeviationC, AmperageA, AmperageB,
            AmperageC, ActivePowerA, ActivePowerB, ActivePowerC, ReactivePowerA, ReactivePowerB, ReactivePowerC,
            FullPowerA, FullPowerB, FullPowerC, ZeroVoltageUnbalanceCoefficient, ReverseVoltageUnbalanceCoefficient,
            DateTime);
    }

    /// <summary>
    /// Produces one record per dictionary in values, in the same order; an empty values list gives
    /// an empty result.
    /// </summary>
    internal static List<PqpProfileRecord> Parse(MeterManager instance, List<Dictionary<DlmsCaptureObjectStructure, object>> values, 
        MaceProfilePeriod maceType)
    {
        var lst = new List<PqpProfileRecord>();

        foreach (var itemValue in values)
        {
            // The twenty-six ScalableValue codes run consecutively and map in order onto the
            // constructor's numeric parameters, so reordering either list swaps fields without any
            // error.
            var voltAValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)158);
            var voltBValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)159);
            var voltCValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)160);
            var interphaseVoltageAbValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)161);
            var interphaseVoltageBcValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)162);
            var interphaseVoltageCaValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)163);
            var positiveVoltageDeviationAValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)164);
            var positiveVoltageDeviationBValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)165);
            var positiveVoltageDeviationCValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)166);
            var negativeVoltageDeviationAValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)167);
            var negativeVoltageDeviationBValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)168);
            var negativeVoltageDeviationCValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)169);
            var amperageAValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)170);
            var amperageBValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)171);
            var amperageCValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)172);
            var activePowerAValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)173);
            var activePowerBValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)174);
            var activePowerCValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)175);
            var reactivePowerAValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)176);
            var reactivePowerBValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)177);
            var reactivePowerCValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)178);
            var fullPowerAValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)179);
            var fullPowerBValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)180);
            var fullPowerCValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)181);
            var zeroVoltageUnbalanceCoefficientValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)182);
            var reverseVoltageUnbalanceCoefficientValue = itemValue.GetValue<ScalableValue>(instance.Manager, (SpodesObject)183);
            // The timestamp comes from a separate code and is read as DlmsDateTime rather than
            // ScalableValue, then converted with ToSystemDateTime.
            var dateObjValue = itemValue.GetValue<DlmsDateTime>(instance.Manager, (SpodesObject)14);

            // The ! operators only silence nullable warnings: if any ScalableValue lookup returns
            // null, reading DoubleValue throws NullReferenceException and Parse fails for the
            // whole list, not just this row. Only the two unbalance coefficients are multiplied by
            // 100.0, so a raw 0.025 is stored as 2.5; every other value is stored as DoubleValue
            // returns it.
            var newValue = new PqpProfileRecord(voltAValue!.DoubleValue, voltBValue!.DoubleValue, voltCValue!.DoubleValue,
                interphaseVoltageAbValue!.DoubleValue, interphaseVoltageBcValue!.DoubleValue,
                interphaseVoltageCaValue!.DoubleValue, positiveVoltageDeviationAValue!.DoubleValue,
                positiveVoltageDeviationBValue!.DoubleValue, positiveVoltageDeviationCValue!.DoubleValue,
                negativeVoltageDeviationAValue!.DoubleValue, negativeVoltageDeviationBValue!.DoubleValue,
                negativeVoltageDeviationCValue!.DoubleValue, amperageAValue!.DoubleValue, amperageBValue!.DoubleValue,
                amperageCValue!.DoubleValue, activePowerAValue!.DoubleValue, activePowerBValue!.DoubleValue,
                activePowerCValue!.DoubleValue, reactivePowerAValue!.DoubleValue, reactivePowerBValue!.DoubleValue,
                reactivePowerCValue!.DoubleValue, fullPowerAValue!.DoubleValue, fullPowerBValue!.DoubleValue,
                fullPowerCValue!.DoubleValue, zeroVoltageUnbalanceCoefficientValue!.DoubleValue * 100.0, 
                reverseVoltageUnbalanceCoefficientValue!.DoubleValue * 100.0, dateObjValue!.ToSystemDateTime());

            lst.Add(newValue);
        }

        return lst;
    }
}
