/*
 * Describes one block of frequency profile entries to read, bounded both by time and by an
 * inclusive pair of entry indexes.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DlmsObjectModels.FrequencyProfile;

public class FrequencyProfileRequest
{
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }

    public uint StartIndex { get; set; }
    public uint EndIndex { get; set; }

    public List<FrequnecyIndexProfileRecord> Range { get; set; }

    /// <summary>
    /// Inclusive count of entries, e.g. StartIndex 5 and EndIndex 9 give 9 - 5 + 1 = 5.
    /// </summary>
    public uint Count => this.EndIndex - this.StartIndex + 1;
}
