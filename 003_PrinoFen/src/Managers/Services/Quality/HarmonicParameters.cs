/*
 * Holds one harmonic order's readings for phases A, B and C, together with that order's two
 * limits, and checks the readings against them. Parse and ParseSum read each phase through
 * HarmonicPhaseParameter.Parse and return null unless all three phases are present, so a caller
 * gets either a complete object or nothing. The limits come from the two static tables, keyed by
 * harmonic order. MaceProfile calls IsOk on each numbered order and IsOkAsSummary on the summary
 * object.
 */
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.Extensions;

namespace PrinoFen.Managers.Services.Quality
{
    public class HarmonicParameters
    {
        /// <summary>
        /// Upper limits for each phase's K100 reading, for orders 2 to 40. Every entry is exactly
        /// 1.5 times the allK95 entry for the same order; for example, order 5 has 9.0 here and 6.0
        /// there. Both tables must keep the same keys, because the constructor checks only this
        /// table before indexing both.
        /// </summary>
        internal static readonly Dictionary<int, double> allK100 = new()
        {
            { 02, 3.0 }, //2
            { 03, 7.5 }, //3
            { 04, 1.5 }, //4
            { 05, 9.0 }, //5
            { 06, 0.75 }, //6
            { 07, 7.5 }, //7
            { 08, 0.75 }, //8
            { 09, 2.25 }, //9
            { 10, 0.75 }, //10
            { 11, 5.25 }, //11
            { 12, 0.3 }, //12
            { 13, 4.5 }, //13
            { 14, 0.3 }, //14
            { 15, 0.45 }, //15
            { 16, 0.3 }, //16
            { 17, 3.0 }, //17
            { 18, 0.3 }, //18
            { 19, 2.25 }, //19
            { 20, 0.3 }, //20
            { 21, 0.3 }, //21
            { 22, 0.3 }, //22
            { 23, 2.25 }, //23
            { 24, 0.3 }, //24
            { 25, 2.25 }, //25
            { 26, 0.3 }, //26
            { 27, 0.3 }, //27
            { 28, 0.3 }, //28
            { 29, 2.25 }, //29
            { 30, 0.3 }, //30
            { 31, 2.25 }, //31
            { 32, 0.3 }, //32
            { 33, 0.3 }, //33
            { 34, 0.3 }, //34
            { 35, 2.25 }, //35
            { 36, 0.3 }, //36
            { 37, 2.25 }, //37
            { 38, 0.3 }, //38
            { 39, 0.3 }, //39
            { 40, 0.3 }, //40
        };
        /// <summary>
        /// Limits for each phase's K95 reading, compared in IsOk.
        /// </summary>
        internal static readonly Dictionary<int, double> allK95 = new()
        {
            { 02, 2.0 }, //2
            { 03, 5.0 }, //3
            { 04, 1.0 }, //4
            { 05, 6.0 }, //5
            { 06, 0.5 }, //6
            { 07, 5.0 }, //7
            { 08, 0.5 }, //8
            { 09, 1.5 }, //9
            { 10, 0.5 }, //10
            { 11, 3.5 }, //11
            { 12, 0.2 }, //12
            { 13, 3.0 }, //13
            { 14, 0.2 }, //14
            { 15, 0.3 }, //15
            { 16, 0.2 }, //16
            { 17, 2.0 }, //17
            { 18, 0.2 }, //18
            { 19, 1.5 }, //19
            { 20, 0.2 }, //20
            { 21, 0.2 }, //21
            { 22, 0.2 }, //22
            { 23, 1.5 }, //23
            { 24, 0.2 }, //24
            { 25, 1.5 }, //25
            { 26, 0.2 }, //26
            { 27, 0.2 }, //27
            { 28, 0.2 }, //28
            { 29, 1.5 }, //29
            { 30, 0.2 }, //30
            { 31, 1.5 }, //31
            { 32, 0.2 }, //32
            { 33, 0.2 }, //33
            { 34, 0.2 }, //34
            { 35, 1.5 }, //35
            { 36, 0.2 }, //36
            { 37, 1.5 }, //37
            { 38, 0.2 }, //38
            { 39, 0.2 }, //39
            { 40, 0.2 }, //40
        };
        public int Number { get; set; }
        
        public HarmonicPhaseParameter PhaseA { get; set; }
        public HarmonicPhaseParameter PhaseB { get; set; }
        public HarmonicPhaseParameter PhaseC { get; set; }
        
        public double NormativeValue95 { get; }
        public double NormativeValue100 { get; }
        
        public HarmonicParameters(int number, HarmonicPhaseParameter phaseA, HarmonicPhaseParameter phaseB, HarmonicPhaseParameter phaseC)
        {
            Number = number;
            PhaseA = phaseA;
            PhaseB = phaseB;
            PhaseC = phaseC;

            // Orders outside 2 to 40, including the 0 given by ParseSum, leave both normative
            // values at 0.0. On such an object IsOk passes only when every reading is 0 or below.
            if (allK100.ContainsKey(number))
            {
                NormativeValue95 = allK95[number];
                NormativeValue100 = allK100[number];
            }
        }
        
        public static HarmonicParameters Parse(MeterManager instance, Dictionary<DlmsCaptureObjectStructure, object> values, int harmonicNumber)
        {
            // The harmonic number chooses which per-phase key sets are read from the row.
            var key = new HarmonicParameterObjects(harmonicNumber);

            var phaseA = HarmonicPhaseParameter.Parse(instance, values, key.PhaseA);
            var phaseB = HarmonicPhaseParameter.Parse(instance, values, key.PhaseB);
            var phaseC = HarmonicPhaseParameter.Parse(instance, values, key.PhaseC);

            if (phaseA is not null && phaseB is not null && phaseC is not null)
                return new HarmonicParameters(harmonicNumber, phaseA, phaseB, phaseC);

            return null;
        }

        public static HarmonicParameters ParseSum(MeterManager instance, Dictionary<DlmsCaptureObjectStructure, object> values)
        {
            // The summary reading uses the parameterless key set, and the result is numbered 0,
            // which has no table entry.
            var key = new HarmonicParameterObjects();

            var phaseA = HarmonicPhaseParameter.Parse(instance, values, key.PhaseA);
            var phaseB = HarmonicPhaseParameter.Parse(instance, values, key.PhaseB);
            var phaseC = HarmonicPhaseParameter.Parse(instance, values, key.PhaseC);

            if (phaseA is not null && phaseB is not null && phaseC is not null)
                return new HarmonicParameters(0, phaseA, phaseB, phaseC);

            return null;
        }

        /// <summary>
        /// Every phase must stay within both limits. For order 5, a phase K95 stored as 0.055
        /// becomes 5.5 after HarmonicPhaseParameter scales it by 100, and passes against 6.0; a
        /// K100 of 9.1 fails against 9.0.
        /// </summary>
        internal bool IsOk() => PhaseA.K100 <= NormativeValue100 && PhaseB.K100 <= NormativeValue100 && PhaseC.K100 <= NormativeValue100 && PhaseA.K95 <= NormativeValue95 && PhaseB.K95 <= NormativeValue95 && PhaseC.K95 <= NormativeValue95;

        /// <summary>
        /// Uses fixed limits of 12 for K100 and 8 for K95 on every phase instead of the table
        /// values, which stay 0 for the summary object.
        /// </summary>
        internal bool IsOkAsSummary() => PhaseA.K100 <= 12 && PhaseB.K100 <= 12 && PhaseC.K100 <= 12 && PhaseA.K95 <= 8 && PhaseB.K95 <= 8 && PhaseC.K95 <= 8;
    }
}
