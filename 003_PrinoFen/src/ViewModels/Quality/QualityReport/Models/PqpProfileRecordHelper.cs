/*
 * Scales power-quality profile records by voltage and current transformation ratios.
 * ApplyTransformation copies each record, multiplies its voltage, current and power fields, and
 * returns the results as a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Dlms.InteractionLevel.DataTypes;
using PrinoFen.Managers.Services.Quality;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models
{
    public static class PqpProfileRecordHelper
    {
        /// <summary>
        /// Extension on the record list: each input record goes through Copy() before the
        /// multiplications, and the output is a new list in the same order. Both ratios are read
        /// once through DoubleValue, before the projection runs.
        /// </summary>
        public static List<PqpProfileRecord> ApplyTransformation(this List<PqpProfileRecord> pqp, ScalableValue amperageTransformationRatioSV, ScalableValue voltageTransformationRatioSV)
        {
            var amperageTransformationRatio = amperageTransformationRatioSV.DoubleValue;
            var voltageTransformationRatio = voltageTransformationRatioSV.DoubleValue;
            return pqp.Select(pqpUnit =>
            {
                var pqp = pqpUnit.Copy();
                // Phase voltages, their negative and positive deviations, and the interphase
                // voltages all scale by the voltage ratio alone.
                pqp.VoltageA *= voltageTransformationRatio;
                pqp.VoltageB *= voltageTransformationRatio;
                pqp.VoltageC *= voltageTransformationRatio;
                pqp.NegativeVoltageDeviationA *= voltageTransformationRatio;
                pqp.NegativeVoltageDeviationB *= voltageTransformationRatio;
                pqp.NegativeVoltageDeviationC *= voltageTransformationRatio;
                pqp.PositiveVoltageDeviationA *= voltageTransformationRatio;
                pqp.PositiveVoltageDeviationB *= voltageTransformationRatio;
                pqp.PositiveVoltageDeviationC *= voltageTransformationRatio;
                pqp.InterphaseVoltageAb *= voltageTransformationRatio;
                pqp.InterphaseVoltageBc *= voltageTransformationRatio;
                pqp.InterphaseVoltageCa *= voltageTransformationRatio;
                // Phase currents scale by the current ratio only.
                pqp.AmperageA *= amperageTransformationRatio;
                pqp.AmperageB *= amperageTransformationRatio;
                pqp.AmperageC *= amperageTransformationRatio;
                // Active, reactive and full powers scale by the product of both ratios, since
                // power is voltage times current; for example, a voltage ratio of 100 and a
                // current ratio of 20 multiply each power by 2000.
                pqp.ActivePowerA *= amperageTransformationRatio * voltageTransformationRatio;
                pqp.ActivePowerB *= amperageTransformationRatio * voltageTransformationRatio;
                pqp.ActivePowerC *= amperageTransformationRatio * voltageTransformationRatio;
                pqp.ReactivePowerA *= amperageTransformationRatio * voltageTransformationRatio;
                pqp.ReactivePowerB *= amperageTransformationRatio * voltageTransformationRatio;
                pqp.ReactivePowerC *= amperageTransformationRatio * voltageTransformationRatio;
                pqp.FullPowerA *= amperageTransformationRatio * voltageTransformationRatio;
                pqp.FullPowerB *= amperageTransformationRatio * voltageTransformationRatio;
                pqp.FullPowerC *= amperageTransformationRatio * voltageTransformationRatio;
                return pqp;
            }).ToList();
        }
    }
}
