/*
 * Bundles the four object keys that locate one phase's TOne, TTwo, K100 and K95 values in a
 * captured row; HarmonicPhaseParameter.Parse reads them, and they cannot change after
 * construction.
 */
using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.Managers.Services.Quality
{
    public class HarmonicPhaseParameterObjects
    {
        public HarmonicPhaseParameterObjects(SpodesObject tOne, SpodesObject tTwo, SpodesObject k100, SpodesObject k95)
        {
            TOne = tOne;
            TTwo = tTwo;
            K100 = k100;
            K95 = k95;
        }

        public SpodesObject TOne { get;  }
        
        public SpodesObject TTwo { get; }
        
        public SpodesObject K100 { get; }
        
        public SpodesObject K95 { get; }
        
    }
}
