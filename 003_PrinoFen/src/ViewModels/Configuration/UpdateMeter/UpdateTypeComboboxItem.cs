/*
 * Pairs an update type with its display title for the update-type selector. The one-argument
 * constructor looks the title up from the string resources by type.
 */
namespace PrinoFen.ViewModels.Configuration.UpdateMeter;

public record UpdateTypeComboboxItem(UpdateType UpdateType, string Title)
{
    public UpdateTypeComboboxItem(UpdateType updateType) : this(updateType, GetTitle(updateType))
    {
    }
    
    public static string GetTitle(UpdateType updateType) => updateType switch
    {
        UpdateType.Online => Assets.StringResources.UpdateTypeOnline,
        UpdateType.Offline => Assets.StringResources.UpdateTypeOffline,
        _ => ""
    };
}
