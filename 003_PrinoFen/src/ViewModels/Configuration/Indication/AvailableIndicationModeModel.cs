using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace PrinoFen.ViewModels.Configuration.Indication;

/// <summary>
/// An indication mode the driver offers for adding to a cycle.
/// </summary>
public class AvailableIndicationModeModel
{
    public AvailableIndicationModeModel(string name, IndicationMode mode)
    {
        Name = name;
        Mode = mode;
    }

    public string Name { get; }

    public IndicationMode Mode { get; }
}
