using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.AppPreferences;

/// <summary>
/// Choice of the interface language among the cultures the app offers.
/// </summary>
public partial class LanguageSelector : ObservableObject
{
    public List<CultureComboboxItem> Cultures { get; } =
    [
        new(AppCulture.RuCulture),
        new(AppCulture.KzCulture)
    ];

    [ObservableProperty]
    private CultureComboboxItem _selectedCulture;

    /// <summary>
    /// An empty or unknown culture selects the default one.
    /// </summary>
    public LanguageSelector(string? culture)
    {
        _selectedCulture = Cultures.FirstOrDefault(item => item.Culture == culture)
                           ?? Cultures.First(item => item.Culture == AppCulture.DefaultCulture);
    }
}
