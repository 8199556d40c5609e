/*
 * Rebuilds the network table's rows from a polled profile. It clears the bound list, applies unit
 * scalers loaded from the "UnitSettings" preferences, and then builds five row groups: sum, phases
 * A–C and other. In compact mode each group is filtered first, and the finished list is published
 * in one assignment.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Assets;
using PrinoFen.Managers.Services.NetworkParameters;
using PrinoFen.Settings.AppPreferences;
using PrinoFen.ViewModels.PassportInformation;
using System.Collections.Generic;

namespace PrinoFen.ViewModels.NetworkParameters;

/// <summary>
/// Модель для таблицы с данными по сети
/// </summary>
public partial class NetworkProfileTableModel : ViewModelBase
{
    [ObservableProperty] private List<InformationListItem> _items = new();
    private readonly DefaultAppPreferencesManager<UnitSettingsDto> _settings = new("UnitSettings");

    /// <summary>
    /// Информация о паспорте счетчика
    /// </summary>
    public List<InformationListItem>? PassportInformation { get; private set; }

    /// <summary>
    /// Обновление значений в таблице
    /// </summary>
    /// <param name="model">Модель профиля в сети</param>
    /// <param name="isCompactMode">Отображать компактно?</param>
    public void Update(NetworkProfileModel? model, bool isCompactMode)
    {
        // Clearing first means a null model leaves the table empty instead of showing stale rows.
        Items = new List<InformationListItem>();
        if (model == null) return;
        PassportInformation = model?.LastPassportInformation;

        var items = new List<InformationListItem>();
        // Scalers are applied before any row is built, so defaults are used when no unit settings
        // are saved.
        model.ApplyScalers(_settings.Load() ?? new UnitSettingsDto());

        // The Sum and Other rows pass no colour, while each phase row takes its phase colour.
        items.Add(StringResources.Sum, null, isCompactMode ? model.FilterForCompactMode(model.Sum) : model.Sum);
        items.Add(StringResources.PhaseA, ColorHelper.PhaseA, isCompactMode ? model.FilterForCompactMode(model.PhaseA) : model.PhaseA);
        items.Add(StringResources.PhaseB, ColorHelper.PhaseB, isCompactMode ? model.FilterForCompactMode(model.PhaseB) : model.PhaseB);
        items.Add(StringResources.PhaseC, ColorHelper.PhaseC, isCompactMode ? model.FilterForCompactMode(model.PhaseC) : model.PhaseC);
        items.Add(StringResources.Other, null, isCompactMode ? model.FilterForCompactMode(model.Other) : model.Other);

        // Assigning a new list instead of changing the old one raises the property change, so the
        // bound view refreshes.
        Items = items;
    }
}
