using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.TariffSchedule;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.TariffSchedule;
using PrinoFen.ViewModels.Shared;
using DlmsSpecialDay = Dlms.InteractionLevel.DlmsObjectModels.Objects.SpecialDay;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// Tariff schedule page: day profiles, week profiles, seasons and special days, read from or
/// written to the meter (activated now or at a date), kept in *.its files, and previewed on a
/// yearly calendar.
/// </summary>
public partial class TariffScheduleViewModel : PageModelBase
{
    /// <summary>
    /// Tariffication script table the day actions run when no schedule has been read.
    /// </summary>
    private const string DefaultScriptLogicalName = "0.0.10.0.100.255";

    private readonly TariffScheduleService _service = new();

    /// <summary>
    /// The filter's name is empty; the *.its pattern is what limits both pickers.
    /// </summary>
    private readonly FilePickerFileType _fileFormat = new("")
    {
        Patterns = new[] { "*.its" },
    };

    /// <summary>
    /// Script table of the last schedule read or opened, reused for the day actions written.
    /// </summary>
    private string _scriptLogicalName = DefaultScriptLogicalName;

    public DayTemplatesVm AddDay { get; } = new();

    public WeekTemplatesVm Week { get; }

    public SeasonViewModel Season { get; }

    public SpecialDayViewModel SpecialDay { get; }

    public CustomDateTimePickerModel ActivationDate { get; } = new();

    /// <summary>
    /// When set, the calendar preview starts from the earliest date instead of the activation date.
    /// </summary>
    [ObservableProperty]
    private bool _applyNow = true;

    /// <summary>
    /// Year shown by the calendar preview, starting at the current year.
    /// </summary>
    [ObservableProperty]
    private int _year = DateTime.Now.Year;

    [ObservableProperty]
    private List<Month> _calendar = [];

    /// <summary>
    /// Week needs the day templates and Season needs Week's indexes, so Week must be created before
    /// Season. AddDay is already set by its initializer.
    /// </summary>
    public TariffScheduleViewModel()
    {
        Week = new WeekTemplatesVm(AddDay);
        Season = new SeasonViewModel(Week.GetIndexes);
        SpecialDay = new SpecialDayViewModel(AddDay.GetIndexes);
        // The activation date starts at the current time until a schedule is read or opened.
        ActivationDate.SetDate(DateTime.Now);
    }

    /// <summary>
    /// With no meter manager, or when nothing is read, the page keeps its current schedule.
    /// </summary>
    public async Task Read()
    {
        if (MeterManager.Instance is not { } meterManager)
            return;
        var model = await _service.UpdateTariffSchedule(meterManager);
        if (model is null)
            return;
        Init(model);
    }

    public async Task<bool> Write()
    {
        // An invalid schedule is not written; this returns false, the same as a failed write.
        if (MeterManager.Instance is not { } meterManager || !IsValid())
            return false;
        return await _service.WriteTariffSchedule(GetModel(), meterManager);
    }

    public async Task Open()
    {
        // Only a desktop lifetime gives a main window to host the picker; otherwise nothing
        // happens.
        if ((Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow is not { } window)
            return;

        var files = await window.StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions
        {
            AllowMultiple = false,
            FileTypeFilter = new[] { _fileFormat }
        });
        // A cancelled picker gives no file, and a file without a local path gives null; both end
        // here.
        var path = files.FirstOrDefault()?.TryGetLocalPath();
        if (path is null)
            return;

        try
        {
            var model = JsonSerializer.Deserialize<DlmsTariffScheduleModel>(await File.ReadAllTextAsync(path));
            // A file holding only the JSON literal null deserializes to null and is treated as
            // unreadable.
            if (model is null)
                throw new JsonException();
            Init(model);
        }
        catch (Exception)
        {
            // Any failure while reading, parsing or applying the file only shows a status message.
            StatusPanelHelper.Send(StringResources.FileOpenError);
        }
    }

    /// <summary>
    /// Saves the schedule as JSON, the form the group write reads.
    /// </summary>
    public async Task Save()
    {
        // An invalid schedule is not saved.
        if (!IsValid())
            return;
        if ((Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow is not { } window)
            return;

        var file = await window.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = StringResources.Saving,
            SuggestedFileName = StringResources.TariffScheduleDefaultFileName + ".its",
            FileTypeChoices = new[] { _fileFormat }
        });
        var path = file?.TryGetLocalPath();
        if (path is null)
            return;
        await File.WriteAllTextAsync(path, JsonSerializer.Serialize(GetModel()));
    }

    /// <summary>
    /// Shows for every day of Year the day profile that the seasons, weeks and special days give
    /// it, from the activation date on.
    /// </summary>
    public void ApplyToCalendar()
    {
        if (!IsValid())
            return;

        // With ApplyNow the earliest date is used, so every day of Year gets a profile.
        var activationDate = ApplyNow ? DateTime.MinValue : ActivationDate.GetDateTime();
        // Both positions carry from month to month through the ref arguments, so each month
        // continues where the previous one stopped.
        var seasonIndex = 0;
        var specialDayIndex = 0;
        var months = new List<Month>();
        // Months 1 to 12 of Year.
        for (var i = 1; i <= 12; i++)
        {
            var month = new Month(i, Year);
            month.ApplySeassons(AddDay.Templates, Week.Templates, Season.Models, SpecialDay.Days,
                seasonIndex, specialDayIndex, activationDate, ref seasonIndex, ref specialDayIndex);
            months.Add(month);
        }
        // A new list replaces the old one, so the property change fires and the view rebinds.
        Calendar = months;
    }

    private bool IsValid() => Week.IsValid() && Season.IsValid() && SpecialDay.IsValid;

    private void Init(DlmsTariffScheduleModel model)
    {
        // The script table of the first action found is kept for the writes. A missing table or
        // one with no actions falls back to the default.
        _scriptLogicalName = model.DayProfileTable?.SelectMany(day => day.DaySchedules)
            .Select(action => action.ScriptLogicalName).FirstOrDefault() ?? DefaultScriptLogicalName;

        // Both lists are refilled in the order they were read. A missing table leaves its list
        // empty.
        AddDay.Templates.Clear();
        foreach (var day in model.DayProfileTable ?? [])
            AddDay.Templates.Add(ToTemplate(day));

        Week.Templates.Clear();
        foreach (var week in model.WeekProfileTable ?? [])
            Week.Templates.Add(ToTemplate(week));

        Season.Init(model.SeasonProfileTable);
        SpecialDay.Init(model.SpecialDayTable);

        // The flag is always taken from the model, while the date only when its year is set.
        ApplyNow = model.ActivateNow;
        // An activation date with no year set (never scheduled) shows today instead.
        if (model.ActivationDate is { } activationDate && !activationDate.Undefined.HasFlag(DateTimeUndefined.Year))
            ActivationDate.SetDate(activationDate.ToSystemDateTime());
    }

    /// <summary>
    /// A day with a single switch at midnight is shown as one full-day tariff.
    /// </summary>
    private static DayUIModel ToTemplate(DayProfile day)
    {
        var template = new DayUIModel(day.DayId);
        var actions = day.DaySchedules ?? [];
        // Example: a single action at 00:00:00 gives a full-day tariff. One action at 07:00, or
        // two actions at any times, give ordinary marks.
        var isFullDay = actions.Length == 1 && actions[0].StartTime.Hour == 0 && actions[0].StartTime.Minute == 0 && actions[0].StartTime.Second == 0;
        template.DayModel.SwitchMarks = new ObservableCollection<SwitchMarkModel>(actions.Select(action => new SwitchMarkModel
        {
            IsActive = true,
            IsFullDay = isFullDay,
            Tariff = action.ScriptSelector,
            Time = new TimeSpan(action.StartTime.Hour, action.StartTime.Minute, action.StartTime.Second)
        }));
        template.DayModel.ReorderSMM();
        template.DayModel.UpdateDescription();
        return template;
    }

    private static WeekModel ToTemplate(WeekProfile week) => new(week.Name,
    [
        new WeekDayModel(DayOfWeek.Monday, week.Monday),
        new WeekDayModel(DayOfWeek.Tuesday, week.Tuesday),
        new WeekDayModel(DayOfWeek.Wednesday, week.Wednesday),
        new WeekDayModel(DayOfWeek.Thursday, week.Thursday),
        new WeekDayModel(DayOfWeek.Friday, week.Friday),
        new WeekDayModel(DayOfWeek.Saturday, week.Saturday),
        new WeekDayModel(DayOfWeek.Sunday, week.Sunday)
    ]);

    /// <summary>
    /// The activation date is always sent, also when ApplyNow is set. Seasons are named by their
    /// index and start at midnight of their date. Special days are numbered by their position in
    /// the list.
    /// </summary>
    private DlmsTariffScheduleModel GetModel() => new(
        ApplyNow,
        new DlmsDateTime(ActivationDate.GetDateTime()),
        AddDay.Templates.Select(GetDayProfile).ToArray(),
        Week.Templates.Select(GetWeekProfile).ToArray(),
        Season.Models.Select(season => new SeasonProfile(
            season.Index.ToString(),
            new DlmsDateTime(season.DatePicker.GetDlmsDate(), new DlmsTime(TimeSpan.Zero)),
            season.SelectedWeek)).ToArray(),
        SpecialDay.Days.Select((day, index) => new DlmsSpecialDay(
            (ushort)index,
            day.DatePicker.GetDlmsDate(),
            (byte)day.GetIntIndex())).ToArray());

    /// <summary>
    /// A full-day mark gives one action at midnight; otherwise each active mark gives one action,
    /// in time order.
    /// </summary>
    private DayProfile GetDayProfile(DayUIModel day)
    {
        var marks = day.DayModel.SwitchMarks;
        var fullDay = marks.FirstOrDefault(mark => mark.IsFullDay);
        // Only the first full-day mark is used, and every other mark is dropped. Example: active
        // marks at 23:00 with tariff 2 and 07:00 with tariff 1 give two actions, 07:00 first.
        var actions = fullDay is not null
            ? [new DayProfileAction(new DlmsTime(TimeSpan.Zero), _scriptLogicalName, fullDay.Tariff)]
            : marks.Where(mark => mark.IsActive).OrderBy(mark => mark.Time)
                .Select(mark => new DayProfileAction(new DlmsTime(mark.Time), _scriptLogicalName, mark.Tariff))
                .ToArray();
        // Each day profile is stored under the day's own index, not its position in the list.
        return new DayProfile((byte)day.DayModel.Index, actions);
    }

    /// <summary>
    /// Positions 0 to 6 map to Monday through Sunday, the order ToTemplate builds. A week with
    /// fewer than seven days throws an IndexOutOfRangeException.
    /// </summary>
    private static WeekProfile GetWeekProfile(WeekModel week)
    {
        var days = week.DayModels.Select(day => (byte)day.IntIndex).ToArray();
        return new WeekProfile(week.Index, days[0], days[1], days[2], days[3], days[4], days[5], days[6]);
    }
}
