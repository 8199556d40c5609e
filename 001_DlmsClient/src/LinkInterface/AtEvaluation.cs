namespace Dlms.Client.LinkInterface;

/// <summary>
/// Result of checking a modem reply; Marker is the error word found, if any.
/// </summary>
public class AtEvaluation
{
    public AtEvaluation(AtResult result, string? marker)
    {
        Result = result;
        Marker = marker;
    }

    public AtResult Result { get; }

    public string? Marker { get; }
}
