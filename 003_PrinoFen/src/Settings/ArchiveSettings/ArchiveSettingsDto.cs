using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.Settings.ArchiveSettings;

/// <summary>
/// Chart state of one archive page. An array, not a set, so that XmlSerializer can store it.
/// </summary>
public class ArchiveSettingsDto
{
    /// <summary>
    /// Series the user unchecked in the chart; series not listed are shown.
    /// </summary>
    public SpodesObject[] HiddenCharts { get; set; } = [];
}
