using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Assets;
using PrinoFen.Helpers;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// The week profiles of the tariff schedule: add, remove, and edit one at a time on a copy. Each
/// weekday must name an existing day profile.
/// </summary>
public partial class WeekTemplatesVm : ObservableObject
{
    /// <summary>
    /// Most week profiles a schedule may hold.
    /// </summary>
    private const int MaxCount = 25;

    private readonly DayTemplatesVm _days;
    private WeekModel? _editedTemplate;

    public ObservableCollection<WeekModel> Templates { get; } = new();

    [ObservableProperty]
    private WeekModel? _selectedTemplate;

    [ObservableProperty]
    private bool _isEditing;

    public EditWeekModel WeekTemplateVm { get; } = new();

    public WeekTemplatesVm(DayTemplatesVm days)
    {
        _days = days;
    }

    public void AddWeek()
    {
        if (Templates.Count >= MaxCount)
        {
            StatusPanelHelper.Send(StringResources.WeekMaxCountError);
            return;
        }

        // Weeks are named by number; a new one takes the first unused number and starts on the
        // first day profile.
        var number = 1;
        while (Templates.Any(week => week.Index == number.ToString()))
            number++;
        Templates.Add(new WeekModel(number.ToString(), _days.Templates.FirstOrDefault()?.DayModel.Index ?? 1));
    }

    public void RemoveWeek()
    {
        if (SelectedTemplate is not null)
            Templates.Remove(SelectedTemplate);
    }

    public void StartEdit()
    {
        if (SelectedTemplate is null)
            return;

        _editedTemplate = SelectedTemplate;
        WeekTemplateVm.StartEdit(SelectedTemplate);
        IsEditing = true;
    }

    /// <summary>
    /// The edited copy replaces the week; a week naming a missing day profile stays in editing.
    /// </summary>
    public void Save()
    {
        if (_editedTemplate is null || WeekTemplateVm.Model is not { } edited || !IsValid(edited))
            return;

        var template = WeekTemplateVm.GetNewModel()!;
        var index = Templates.IndexOf(_editedTemplate);
        if (index >= 0)
            Templates[index] = template;
        SelectedTemplate = template;
        _editedTemplate = null;
        IsEditing = false;
    }

    public void Cancel()
    {
        _editedTemplate = null;
        IsEditing = false;
    }

    /// <summary>
    /// True when every weekday of every week names an existing day profile.
    /// </summary>
    public bool IsValid() => Templates.All(IsValid);

    private bool IsValid(WeekModel week)
    {
        var isValid = week.DayModels.All(day => _days.Templates.Any(template => template.DayModel.Index == day.IntIndex));
        if (!isValid)
            StatusPanelHelper.Send(StringResources.WeekValidationError);
        return isValid;
    }

    public string[] GetIndexes() => Templates.Select(week => week.Index).ToArray();
}
