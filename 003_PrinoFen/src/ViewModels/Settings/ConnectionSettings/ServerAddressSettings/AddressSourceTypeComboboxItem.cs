/*
 * Combobox entry pairing an AddressSourceType with a localized title. The one-argument constructor
 * derives the title through GetTitle.
 */
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings;

public record AddressSourceTypeComboboxItem(AddressSourceType AddressSource, string Title)
{
    public AddressSourceTypeComboboxItem(AddressSourceType addressSource) : this(addressSource, GetTitle(addressSource)) { }

    public static string GetTitle(AddressSourceType addressSource)
    {
        // Any value other than Address or Serial gets an empty title rather than an exception.
        return addressSource switch
        {
            AddressSourceType.Address => StringResources.AddressSourceTypeAddress,
            AddressSourceType.Serial => StringResources.AddressSourceTypeSerial,
            _ => "",
        };
    }
}
