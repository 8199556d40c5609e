/*
 * One harmonic entry: its Number and a double value for each of phases A, B and C.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Quality
{
    public class Harmonic
    {
        public int Number { get; set; }
        public double PhaseA { get; set; }
        public double PhaseB { get; set; }
        public double PhaseC { get; set; }
    }
}
