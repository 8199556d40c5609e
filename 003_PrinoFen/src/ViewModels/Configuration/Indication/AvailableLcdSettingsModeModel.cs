using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace PrinoFen.ViewModels.Configuration.Indication;

/// <summary>
/// A display backlight mode offered to the user.
/// </summary>
public class AvailableLcdSettingsModeModel
{
    public AvailableLcdSettingsModeModel(string name, LcdSettings mode)
    {
        Name = name;
        Mode = mode;
    }

    public string Name { get; }

    public LcdSettings Mode { get; }
}
