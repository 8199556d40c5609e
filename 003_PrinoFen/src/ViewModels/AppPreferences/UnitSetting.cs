using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.ViewModels.AppPreferences;

/// <summary>
/// One row of the units table: a quantity and the extra scaler chosen for its display.
/// </summary>
public partial class UnitSetting : ObservableObject
{
    public string Name { get; }

    public List<UnitSettingsComboboxItem> Options { get; }

    [ObservableProperty]
    private UnitSettingsComboboxItem _selectedOption;

    /// <summary>
    /// A scaler that is not stored, or not offered, selects the plain unit.
    /// </summary>
    public UnitSetting(string name, DlmsUnit unit, AdditionalScaler? scaler)
    {
        Name = name;
        Options =
        [
            new(unit, AdditionalScaler.Milli),
            new(unit, AdditionalScaler.None),
            new(unit, AdditionalScaler.Kilo)
        ];
        _selectedOption = Options.FirstOrDefault(option => option.Scaler == scaler) ?? Options[1];
    }
}
