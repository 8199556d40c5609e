/*
 * Splits network parameter objects into per-phase A, B and C lists, summed values and others; each
 * may be null.
 */
using Dlms.Client.DlmsObjectModels;

namespace Dlms.DriverSystem;

public class NetworkParametersObjects
{
    public SpodesObject[]? PhaseAObjects { get; set; }
    public SpodesObject[]? PhaseBObjects { get; set; }
    public SpodesObject[]? PhaseCObjects { get; set; }
    public SpodesObject[]? SumObjects { get; set; }
    public SpodesObject[]? OtherObjects { get; set; }
}
