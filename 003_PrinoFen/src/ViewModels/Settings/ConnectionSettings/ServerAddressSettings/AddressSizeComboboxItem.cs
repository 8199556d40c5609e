/*
 * Combobox entry pairing an address size with a title that is the size written in decimal.
 */
namespace PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings;

public record AddressSizeComboboxItem(int Size, string Title)
{

    public AddressSizeComboboxItem(int size) : this(size, GetTitle(size) ) { }

    public static string GetTitle(int size)
    {
        return size.ToString();
    }
}
