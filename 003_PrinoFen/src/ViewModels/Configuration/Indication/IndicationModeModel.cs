using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace PrinoFen.ViewModels.Configuration.Indication;

/// <summary>
/// One indication mode shown in a display cycle.
/// </summary>
public partial class IndicationModeModel : ObservableObject
{
    public IndicationModeModel(string name, byte cycle, IndicationMode mode)
    {
        Name = name;
        _cycle = cycle;
        Mode = mode;
    }

    public string Name { get; }

    /// <summary>
    /// Only the cycle can change after construction; the name and mode stay as given.
    /// </summary>
    [ObservableProperty] private byte _cycle;

    public IndicationMode Mode { get; }
}
