using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.ViewModels.GroupOperations;

/// <summary>
/// Saved form of a reset unit: the profiles (event journals or archives) ticked for reset.
/// </summary>
public class ResetEventProfilesConfigurationModel(bool isEnabled, SpodesObject[] profiles)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public SpodesObject[] Profiles { get; set; } = profiles;
}
