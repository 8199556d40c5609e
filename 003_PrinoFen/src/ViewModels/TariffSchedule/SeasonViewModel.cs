/*
 * Manages the editable list of seasons. It adds rows with the next index, removes the selected
 * one, loads rows from device season profiles and validates them all. Every row shares the same
 * week-name callback.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;


namespace PrinoFen.ViewModels.TariffSchedule;
public partial class SeasonViewModel : ObservableObject
{
    private Func<string[]?> _getWeeks;
    public ObservableCollection<SeasonModel> Models { get; set; } = new ObservableCollection<SeasonModel>();

    [NotNull]
    public SeasonModel? SelectedSeason { get; set; } = null;

    public SeasonViewModel(Func<string[]?> getWeeks)
    {
        _getWeeks = getWeeks;
    }

    public void AddSeason()
    {
        // At most 25 seasons are allowed; further adds only post a status message.
        if (Models.Count >= 25)
        {
            StatusPanelHelper.Send(StringResources.SeasonMaxCountError);
            return;
        }

        if (Models.Count == 0)
        {
            Models.Add(new SeasonModel(1, _getWeeks));
            return;
        }

        // The new index follows the last row, not the count: after removing season 2 of 1, 2 and
        // 3, the next is 4.
        Models.Add(new SeasonModel(Models.Last().Index + 1, _getWeeks));

    }

    public void RemoveSeason()
    {
        if (SelectedSeason != null)
        {
            Models.Remove(SelectedSeason);
        }
    }

    internal void Init(SeasonProfile[]? seasonProfiles)
    {
        Models.Clear();
        if (seasonProfiles is null)
            return;

        foreach (var item in seasonProfiles)
        {
            // Loaded rows are indexed by position starting from 0, while AddSeason numbers a first
            // row 1.
            var model = new SeasonModel(
                seasonProfiles.ToList().IndexOf(item),
                _getWeeks,
                item.Start,
                item.WeekName);

            Models.Add(model);
        }
    }

    public bool IsValid()
    {
        // All stops at the first invalid season, so warnings on later seasons are not refreshed in
        // that pass.
        var value = Models.All(model => model.IsValid);
        if (!value)
        {
            StatusPanelHelper.Send(StringResources.SeasonValidationError);
        }

        return value;
    }
}
