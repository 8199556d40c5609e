/*
 * Adds a titled group of profile elements to a list of display rows. It writes a header row with
 * the group's colour first, then one row per element that has a value. When the element has a
 * unit, the unit is appended to the row's label.
 */
using Avalonia.Media;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Managers.Services.NetworkParameters;
using PrinoFen.ViewModels.PassportInformation;

namespace PrinoFen.ViewModels.NetworkParameters;

public static class InformationListItemExtension
{
    public static void Add(
        this List<InformationListItem> list,
        string title,
        SolidColorBrush? color,
        List<ProfileElement> elements)
    {
        // An empty group adds nothing, not even its header. A non-empty group whose values are all
        // null still adds the header alone.
        if (elements.Count == 0)
        {
            return;
        }

        // The header row has no object and an empty value, and it is the only row given the
        // colour.
        list.Add(new InformationListItem(default(SpodesObject), title, string.Empty, color));

        foreach (var profileElement in elements)
        {
            // Elements with a null value are skipped and get no row at all.
            if (profileElement.Value != null)
            {
                var unitDescription = profileElement.Value.GetUnitDescription();
                if (string.IsNullOrEmpty(unitDescription))
                {
                    list.Add(new InformationListItem(
                        profileElement.SpodesObject,
                        profileElement.SpodesObject.GetDescription() ?? "",
                        profileElement?.Value?.ToString(profileElement.Accuracy) ?? "-"));
                }
                else
                {
                    // The label becomes the description, a comma and then the unit, so description
                    // D with unit U gives "D, U".
                    list.Add(new InformationListItem(
                        profileElement.SpodesObject, 
                        $"{profileElement.SpodesObject.GetDescription()}, {unitDescription}",
                        profileElement?.Value?.ToString(profileElement.Accuracy) ?? "-"));
                }
            }
        }
    }
}
