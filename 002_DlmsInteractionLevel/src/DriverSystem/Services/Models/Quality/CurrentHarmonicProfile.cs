/*
 * Holds a list of Harmonic entries plus a separate summary Harmonic; both start non-null.
 */
using System.Collections.Generic;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Quality
{
    public class CurrentHarmonicProfile
    {
        public List<Harmonic> Harmonics { get; set; } = new List<Harmonic>();
        public Harmonic SummHarmonic { get; set; } = new Harmonic();
    }
}
