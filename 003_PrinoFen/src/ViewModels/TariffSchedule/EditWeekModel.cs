/*
 * Edits a clone of the passed week in Model; GetNewModel refreshes the clone's description and
 * returns it to the caller.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace PrinoFen.ViewModels.TariffSchedule;

public partial class EditWeekModel : ObservableObject
{
    [ObservableProperty]
    [NotNull]
    private WeekModel? _model = null;

    public void StartEdit(WeekModel model)
    {
        Model = (WeekModel)model.Clone();
    }

    public WeekModel? GetNewModel()
    {
        Model?.UpdateDescription();
        return Model;
    }

}
