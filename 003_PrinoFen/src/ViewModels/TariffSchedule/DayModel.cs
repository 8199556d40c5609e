using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// A day profile: its number and its tariff switches. A new day starts with one full-day mark on
/// tariff 1, so it is never empty.
/// </summary>
public partial class DayModel : ObservableObject
{
    public DayModel(int index)
    {
        Index = index;
        UpdateDescription();
    }

    public int Index { get; }

    [ObservableProperty]
    private ObservableCollection<SwitchMarkModel> _switchMarks = new()
    {
        new SwitchMarkModel { IsActive = true, IsFullDay = true, Tariff = 1 }
    };

    [ObservableProperty]
    private string _description = string.Empty;

    public bool IsFullDayActive => SwitchMarks.Any(mark => mark.IsFullDay);

    /// <summary>
    /// Sorts the marks by time within the same collection, so bindings and selection stay.
    /// </summary>
    public void ReorderSMM()
    {
        var ordered = SwitchMarks.OrderBy(mark => mark.Time).ToList();
        for (var i = 0; i < ordered.Count; i++)
        {
            var oldIndex = SwitchMarks.IndexOf(ordered[i]);
            if (oldIndex != i)
            {
                SwitchMarks.Move(oldIndex, i);
            }
        }
    }

    /// <summary>
    /// "All day: Tariff 2" for a full-day mark, otherwise "07:00 Tariff 1; 23:00 Tariff 2" over the
    /// active marks.
    /// </summary>
    public void UpdateDescription()
    {
        var fullDay = SwitchMarks.FirstOrDefault(mark => mark.IsFullDay);
        Description = fullDay is not null
            ? $"{StringResources.SmmAllDay}: {StringResources.SmmTariff} {fullDay.Tariff}"
            : string.Join("; ", SwitchMarks.Where(mark => mark.IsActive)
                .Select(mark => $"{mark.Time:hh\\:mm} {StringResources.SmmTariff} {mark.Tariff}"));
    }
}
