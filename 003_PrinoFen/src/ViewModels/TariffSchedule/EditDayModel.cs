/*
 * Edits one day's switch marks on a private copy. StartEdit clones the day and its marks into
 * Model, the add, remove and full-day handlers change that copy, and IsValid checks it before
 * GetTemplate hands it back. Every mark created here is wired to FulldayCommand, which sets the
 * other marks' active state from one mark's full-day flag.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
namespace PrinoFen.ViewModels.TariffSchedule;

public partial class EditDayModel : ObservableObject
{
    [ObservableProperty]
    [NotNull]
    private DayUIModel? _model = null;


    public SwitchMarkModel? SelectedMark { get; set; }

    public void StartEdit(DayUIModel model)
    {
        // Each mark's fields are copied into a fresh mark, so adding, removing or toggling marks
        // here does not change the passed day's collection.
        var temp = new DayUIModel(model.DayModel.Index);
        temp.DayModel.SwitchMarks = new ObservableCollection<SwitchMarkModel>(
            model.DayModel.SwitchMarks.Select(d => new SwitchMarkModel()
            {
                IsActive = d.IsActive,
                IsFullDay = d.IsFullDay,
                Tariff = d.Tariff,
                IsFullDayCommand = FulldayCommand,
                Time = d.Time
            }).ToArray()
            );
        Model = temp;
    }

    public DayUIModel GetTemplate() => _model;

    public bool IsValid
    {
        get
        {
            var allItemsIsValid = true;

            // Duplicate times only matter when no full-day mark is active. Each mark is compared
            // with all marks, so times 07:00, 07:00 and 23:00 fail on the first mark, which finds
            // two matches.
            if (!Model.DayModel.IsFullDayActive)
            {
                foreach (var models in Model.DayModel.SwitchMarks)
                {
                    var itemsWithSameTime = Model.DayModel.SwitchMarks.Where(p => p.Time.Equals(models.Time)).ToList();
                    if (itemsWithSameTime != null)
                    {
                        if (itemsWithSameTime.Count > 1)
                        {
                            allItemsIsValid = false;
                            break;
                        }
                    }
                }
            }

            // The marks are reordered whether or not the check passed. The description is rebuilt
            // only for a valid day; otherwise a status message is posted.
            Model.DayModel.ReorderSMM();
            if (allItemsIsValid)
            {
                Model.DayModel.UpdateDescription();
            }
            else
            {
                StatusPanelHelper.Send(StringResources.DayMarksDuplicateError);
            }

            return allItemsIsValid;
        }
    }

    public void RemoveSwitchMark()
    {
        if (SelectedMark is null)
            return;

        if (SelectedMark.IsFullDay)
        {
            SelectedMark.IsFullDay = false;
        }
        Model.DayModel.SwitchMarks.Remove(SelectedMark);
        // The day is never left without marks: removing the last one puts back a single active
        // full-day mark on tariff 1.
        if (Model.DayModel.SwitchMarks.Count == 0)
        {
            Model.DayModel.SwitchMarks.Add(new SwitchMarkModel()
            {
                IsActive = true,
                IsFullDay = true,
                Tariff = 1,
                IsFullDayCommand = FulldayCommand
            });
        }

    }

    public void AddSwitchMark()
    {        
        Model.DayModel.ReorderSMM();
        // A new mark starts inactive while a full-day mark is active, and its time is not set
        // here.
        var newItem = new SwitchMarkModel()
        {
            IsActive = !Model.DayModel.IsFullDayActive,
            IsFullDayCommand = FulldayCommand
        };

        Model.DayModel.SwitchMarks.Add(newItem);
    }

    public void FulldayCommand(SwitchMarkModel value)
    {
        // Every other mark gets the opposite of the toggled mark's full-day flag, so turning full
        // day on deactivates them and turning it off reactivates them.
        foreach (var item in Model.DayModel.SwitchMarks)
        {
            if (item.Equals(value))
                continue;
            item.IsActive = !value.IsFullDay;
        }
    }
}
