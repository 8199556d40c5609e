using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Assets;
using PrinoFen.Helpers;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// The day profiles of the tariff schedule: add, remove, and edit one at a time on a copy.
/// </summary>
public partial class DayTemplatesVm : ObservableObject
{
    /// <summary>
    /// Most day profiles a schedule may hold.
    /// </summary>
    private const int MaxCount = 25;

    private DayUIModel? _editedTemplate;

    public ObservableCollection<DayUIModel> Templates { get; } = new();

    [ObservableProperty]
    private DayUIModel? _selectedTemplate;

    [ObservableProperty]
    private bool _isEditing;

    public EditDayModel DayTemplateVm { get; } = new();

    public void AddDay()
    {
        if (Templates.Count >= MaxCount)
        {
            StatusPanelHelper.Send(StringResources.DaysMaxCountError);
            return;
        }

        // A new profile takes the next free number after the highest one.
        Templates.Add(new DayUIModel(Templates.Count == 0 ? 1 : Templates.Max(day => day.DayModel.Index) + 1));
    }

    public void RemoveDay()
    {
        if (SelectedTemplate is not null)
            Templates.Remove(SelectedTemplate);
    }

    public void StartEdit()
    {
        if (SelectedTemplate is null)
            return;

        _editedTemplate = SelectedTemplate;
        DayTemplateVm.StartEdit(SelectedTemplate);
        IsEditing = true;
    }

    /// <summary>
    /// The edited copy replaces the profile; a day with two marks at one time stays in editing.
    /// </summary>
    public void Save()
    {
        if (_editedTemplate is null || !DayTemplateVm.IsValid)
            return;

        var template = DayTemplateVm.GetTemplate();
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

    public string[] GetIndexes() => Templates.Select(day => day.DayModel.Index.ToString()).ToArray();
}
