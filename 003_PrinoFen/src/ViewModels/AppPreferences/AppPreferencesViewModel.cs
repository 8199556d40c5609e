/*
 * Loads the stored unit scalers and culture once, in the constructor, and turns them into four
 * unit rows and a language selector for the page to edit. Nothing is written while the user
 * changes choices. Save builds a new settings object from the rows' current selections and stores
 * it together with the selected culture. Each value goes through its own manager, so the user
 * config file is written twice per Save.
 */
using System.Collections.Generic;
using Dlms.Client.Common.Enums;
using PrinoFen.Assets;
using PrinoFen.Settings.AppPreferences;

namespace PrinoFen.ViewModels.AppPreferences;

/// <summary>
/// Display units and interface language. Both are stored on Save; the units apply from the next
/// read, the language from the next start.
/// </summary>
public class AppPreferencesViewModel : PageModelBase
{
    private readonly DefaultAppPreferencesManager<UnitSettingsDto> _unitSettings = new("UnitSettings");
    private readonly DefaultAppPreferencesManager<string> _cultureSettings = new("CultureSettings");

    private readonly UnitSetting _voltage;
    private readonly UnitSetting _amperage;
    private readonly UnitSetting _power;
    private readonly UnitSetting _energy;

    public List<UnitSetting> UnitSettings { get; }

    public LanguageSelector LanguageSelector { get; }

    public AppPreferencesViewModel()
    {
        // With no stored units every scaler is null, so each row starts on its plain-unit option.
        var settings = _unitSettings.Load() ?? new UnitSettingsDto();
        _voltage = new UnitSetting(StringResources.UnitSettingsVoltage, DlmsUnit.ElectricPotential, settings.Voltage);
        _amperage = new UnitSetting(StringResources.UnitSettingsAmperage, DlmsUnit.ElectricCurrent, settings.Amperage);
        _power = new UnitSetting(StringResources.Power, DlmsUnit.ActivePower, settings.Power);
        _energy = new UnitSetting(StringResources.UnitSettingsEnergy, DlmsUnit.ActiveEnergy, settings.Energy);
        UnitSettings = [_voltage, _amperage, _power, _energy];
        LanguageSelector = new LanguageSelector(_cultureSettings.Load());
    }

    public void Save()
    {
        _unitSettings.Save(new UnitSettingsDto
        {
            Voltage = _voltage.SelectedOption.Scaler,
            Amperage = _amperage.SelectedOption.Scaler,
            Power = _power.SelectedOption.Scaler,
            Energy = _energy.SelectedOption.Scaler
        });
        _cultureSettings.Save(LanguageSelector.SelectedCulture.Culture);
    }
}
