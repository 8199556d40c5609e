using System.Globalization;
using System.IO.Compression;
using System.Reflection;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless.XUnit;
using Avalonia.Platform.Storage;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.Extensions;
using MeterSimulator;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.ImpulseSettings;
using PrinoFen.ViewModels.Configuration.Time;
using PrinoFen.ViewModels.GroupOperations;
using PrinoFen.ViewModels.LoadControl;
using PrinoFen.ViewModels.MainView;
using PrinoFen.ViewModels.Shared;
using PrinoFen.ViewModels.TariffSchedule;
using Xunit;

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// The tariff schedule (read, edit, *.its, write now or at a date) and the group
/// operations (write from *.iwc with a status per unit, read into a ZIP), then the rules they rest
/// on: the calendar preview, the date encoding of seasons and special days, the *.iwc round trip.
/// File dialogs answer with a path the test chooses, as a user would pick it.
/// </summary>
public class TariffGroupJobTests
{
    private static MainViewModel Main => AppHost.Get<MainViewModel>();
    private static TariffScheduleViewModel Tariff => AppHost.Get<TariffScheduleViewModel>();
    private static GroupOperationsViewModel Group => AppHost.Get<GroupOperationsViewModel>();

    private static string AllDay(int tariff) => $"{StringResources.SmmAllDay}: {StringResources.SmmTariff} {tariff}";

    private static string At(string time, int tariff) => $"{time} {StringResources.SmmTariff} {tariff}";

    private static async Task Until(Func<bool> done, int timeoutMs = 5000)
    {
        for (var waited = 0; waited < timeoutMs && !done(); waited += 25)
        {
            await Task.Delay(25);
        }
        Assert.True(done());
    }

    private static async Task<Meter> ConnectAsync()
    {
        var meter = await AppHost.ConnectTcpAsync();
        // The connect moves to the passport page, which reads first; the page buttons wait for it.
        await Until(() => Main.Status == StringResources.ReadFinish && Tariff.IsMeterActionAvailable);
        return meter;
    }

    private static string[] Days(TariffScheduleViewModel page) =>
        page.AddDay.Templates.Select(day => day.DayModel.Description).ToArray();

    private static void Clear(TariffScheduleViewModel page)
    {
        page.AddDay.Templates.Clear();
        page.Week.Templates.Clear();
        page.Season.Models.Clear();
        page.SpecialDay.Days.Clear();
    }

    /// <summary>
    /// What the date picker's four drop-downs give: day, month name, year and weekday, "-" for any.
    /// </summary>
    private static void Pick(CustomDlmsDatePickerModel picker, string day, int month, string year)
    {
        picker.SelectedYear = year;
        picker.SelectedMonth = DateTimeFormatInfo.CurrentInfo.MonthNames[month - 1];
        picker.SelectedDay = day;
        if (year == "-")
            picker.SelectedDayOfWeek = "-";
    }

    /// <summary>
    /// Day 1 all day on tariff 1, day 2 from 07:00 on tariff 2; week 1 Mo-Fr day 2, Sa-Su day 1;
    /// one season from 1 January of every year; 15 December 2027 special (day 1). The editors are
    /// used as the page's buttons use them.
    /// </summary>
    private static void Compose(TariffScheduleViewModel page)
    {
        Clear(page);
        var days = page.AddDay;
        days.AddDay();
        days.AddDay();
        days.SelectedTemplate = days.Templates[1];
        days.StartEdit();
        days.DayTemplateVm.Model.DayModel.SwitchMarks[0].IsFullDay = false;
        days.DayTemplateVm.AddSwitchMark();
        var second = days.DayTemplateVm.Model.DayModel.SwitchMarks[1];
        second.Time = TimeSpan.FromHours(7);
        second.Tariff = 2;
        days.Save();

        page.Week.AddWeek();
        page.Week.SelectedTemplate = page.Week.Templates[0];
        page.Week.StartEdit();
        foreach (var day in page.Week.WeekTemplateVm.Model.DayModels.Take(5))
            day.IntIndex = 2;
        page.Week.Save();

        page.Season.AddSeason();
        Pick(page.Season.Models[0].DatePicker, "1", 1, "-");
        page.Season.Models[0].SelectedWeek = "1";

        page.SpecialDay.AddDay();
        Pick(page.SpecialDay.Days[0].DatePicker, "15", 12, "2027");
        page.SpecialDay.Days[0].SelectedDayIndex = "1";
    }

    [AvaloniaFact]
    public async Task Read_ShowsTheMetersSchedule()
    {
        var meter = await ConnectAsync();
        try
        {
            Clear(Tariff);
            await Tariff.Read();

            Assert.Equal(new[] { AllDay(1), $"{At("00:00", 1)}; {At("07:00", 2)}; {At("23:00", 1)}" }, Days(Tariff));
            Assert.Equal(new[] { 2, 2, 2, 2, 2, 1, 1 }, Tariff.Week.Templates.Single().DayModels.Select(day => day.IntIndex));
            var season = Tariff.Season.Models.Single();
            Assert.Equal(("1", "-", "1"), (season.SelectedWeek, season.DatePicker.SelectedYear, season.DatePicker.SelectedDay));
            var special = Tariff.SpecialDay.Days.Single();
            Assert.Equal(("1", "-"), (special.SelectedDayIndex, special.DatePicker.SelectedYear));
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Edit_RefusesOverlappingMarks_AndShowsTheCalendar()
    {
        await AppHost.StartAsync();
        var page = Tariff;
        Clear(page);
        page.AddDay.AddDay();
        page.AddDay.SelectedTemplate = page.AddDay.Templates[0];
        page.AddDay.StartEdit();
        page.AddDay.DayTemplateVm.Model.DayModel.SwitchMarks[0].IsFullDay = false;
        page.AddDay.DayTemplateVm.AddSwitchMark();

        // Two marks at 00:00: the day stays in its editor.
        page.AddDay.Save();
        Assert.True(page.AddDay.IsEditing);
        Assert.Equal(StringResources.DayMarksDuplicateError, Main.Status);
        page.AddDay.Cancel();

        Compose(page);
        Assert.Equal(new[] { AllDay(1), $"{At("00:00", 1)}; {At("07:00", 2)}" }, Days(page));
        page.Year = 2027;
        page.ApplyNow = true;
        page.ApplyToCalendar();

        var december = page.Calendar[11].Days;
        // Wednesday 15th is the special day, Thursday a weekday, Saturday the weekend's day.
        Assert.Equal(new[] { 1, 2, 1 }, new[] { 15, 16, 18 }.Select(d => december[d - 1].CurrentTemplate!.DayModel.Index));
    }

    [AvaloniaFact]
    public async Task ItsFile_SavedAndOpenedAgain()
    {
        await AppHost.StartAsync();
        using var files = new FileDialogs();
        Compose(Tariff);
        await files.Pick("schedule.its", Tariff.Save);
        Clear(Tariff);

        await files.Pick("schedule.its", Tariff.Open);
        Assert.Equal(new[] { AllDay(1), $"{At("00:00", 1)}; {At("07:00", 2)}" }, Days(Tariff));
        Assert.Equal(new[] { 2, 2, 2, 2, 2, 1, 1 }, Tariff.Week.Templates.Single().DayModels.Select(day => day.IntIndex));
        var season = Tariff.Season.Models.Single();
        Assert.Equal(("1", "-", "1"), (season.SelectedWeek, season.DatePicker.SelectedYear, season.DatePicker.SelectedDay));
        var special = Tariff.SpecialDay.Days.Single();
        Assert.Equal(("1", "15", "2027"), (special.SelectedDayIndex, special.DatePicker.SelectedDay, special.DatePicker.SelectedYear));
    }

    [AvaloniaFact]
    public async Task Write_NowAndAtADate_ReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            Compose(Tariff);
            Tariff.ApplyNow = true;
            Assert.True(await Tariff.Write());
            Clear(Tariff);
            await Tariff.Read();
            Assert.Equal(new[] { AllDay(1), $"{At("00:00", 1)}; {At("07:00", 2)}" }, Days(Tariff));

            // Day 1 on tariff 3 from two seconds ahead: the meter keeps the old day until then.
            Tariff.AddDay.SelectedTemplate = Tariff.AddDay.Templates[0];
            Tariff.AddDay.StartEdit();
            Tariff.AddDay.DayTemplateVm.Model.DayModel.SwitchMarks[0].Tariff = 3;
            Tariff.AddDay.Save();
            var activation = DateTime.Now.AddSeconds(2);
            Tariff.ApplyNow = false;
            Tariff.ActivationDate.SelectedDate = activation.Date;
            Tariff.ActivationDate.SelectedTime = new TimeSpan(activation.Hour, activation.Minute, activation.Second);
            Assert.True(await Tariff.Write());

            await Tariff.Read();
            Assert.Equal(AllDay(1), Days(Tariff)[0]);
            await Task.Delay(activation - DateTime.Now + TimeSpan.FromSeconds(1));
            await Tariff.Read();
            Assert.Equal(AllDay(3), Days(Tariff)[0]);
            Assert.Equal(activation.TimeOfDay.Seconds, Tariff.ActivationDate.SelectedTime.Seconds);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task GroupWrite_FromIwc_StatusPerUnit()
    {
        var meter = await ConnectAsync();
        using var files = new FileDialogs();
        try
        {
            var write = Group.WritingViewModel;
            write.SelectedDriver = write.DriverList.Single(driver => driver.Title == "NME Base");
            WriteGroupOperationBaseUnitModel[] units =
            [
                write.TariffScheduleUnit, write.EventProfileResetUnit, write.ArchiveProfileResetUnit, write.LoadProfilePeriod,
                write.SecondLoadProfilePeriod, write.ArchiveBillingPeriodUnit, write.TransformationCoefficientsConfigurationUnit,
                write.SntpSetingsConfigurationUnit, write.ClockSetupUnit, write.OtherClockSettingsUnit, write.ProtocolManagerSettingsUnit,
                write.OptoportSettingsUnit, write.RsSettingsUnit, write.GsmSettingsUnit, write.EthernetSettingsUnit,
                write.ImpulseSettingsUnit, write.LimiterSettingsUnit, write.TheresholdsSettingsUnit,
            ];
            foreach (var unit in units)
                unit.IsEnabled = true;

            // The tariff schedule unit is ticked but has no *.its yet: nothing is written.
            write.TariffScheduleUnit.ClearTS();
            await write.Write();
            Assert.Equal(StringResources.CheckSettings, Main.Status);
            Assert.All(units, unit => Assert.Empty(unit.Status));

            Compose(Tariff);
            await files.Pick("schedule.its", Tariff.Save);
            await files.Pick("schedule.its", write.TariffScheduleUnit.Open);
            Assert.Equal("schedule.its", write.TariffScheduleUnit.Description);

            // The overlay editors: the zone UTC+2 with the time, pulse mode 3, the current limiter's delay.
            var clock = Overlay<ClockSetupViewModel>(write.ClockSetupUnit.OpenSelector);
            clock.SelectedMode = clock.Modes.Single(mode => mode.Mode == SetClockModes.TimeAndTimezone);
            clock.TimeZoneUsed = true;
            clock.TimeZoneIntValue = 120;
            Overlay<ImpulseViewModel>(write.ImpulseSettingsUnit.OpenSelector).Modes[2].IsSelected = true;
            var limiters = Overlay<LimitersObjectViewModel>(write.LimiterSettingsUnit.OpenSelector);
            // Rows an earlier test left would end the wait before the read is done.
            limiters.Models.Clear();
            limiters.Read();
            await Until(() => limiters.Models.Count > 0);
            limiters.Models[0].MinOverThresholdDuration.Value = 30;
            Main.CloseGroupSettings();

            await files.Pick("group.iwc", write.Save);
            clock.TimeZoneIntValue = 0;
            await files.Pick("group.iwc", write.Open);
            await write.Write();

            Assert.Equal(StringResources.WriteComplited, Main.Status);
            Assert.All(units, unit => Assert.Equal(StringResources.GroupStatusOK, unit.Status));
            await clock.Read();
            Assert.Equal(120, clock.TimeZoneIntValue);
            limiters.Read();
            await Until(() => limiters.Models[0].MinOverThresholdDuration.Value == 30);
        }
        finally
        {
            Main.CloseGroupSettings();
            await AppHost.DisconnectAsync(meter);
        }
    }

    /// <summary>
    /// The network-parameters PDF pictures its chart, which the headless test platform cannot
    /// draw; the PDF was checked in the running app. Here: journals and an archive for a range.
    /// </summary>
    [AvaloniaFact]
    public async Task GroupRead_PacksCsvIntoAZip()
    {
        var meter = await ConnectAsync();
        using var files = new FileDialogs();
        try
        {
            var read = Group.ReadingViewModel;
            read.ReadNetworkParameters = false;
            read.StartDateTime.SelectedDate = DateTime.Today.AddDays(-1);
            read.StartDateTime.SelectedTime = TimeSpan.Zero;
            read.EndDateTime.SelectedDate = DateTime.Today;
            read.EndDateTime.SelectedTime = TimeSpan.FromHours(23);
            foreach (var item in read.EventProfiles.SelectorModel.AvailableEvents)
                item.IsChecked = item.EventProfileObject is SpodesObject.OnOffEventProfile or SpodesObject.VoltageEventProfile;
            foreach (var item in read.ArchiveProfiles.AvailableEvents)
                item.IsChecked = item.EventProfileObject == SpodesObject.VirtualDayArchiveProfileWithScaler;

            await files.Pick("read.zip", read.Read);

            using var zip = ZipFile.OpenRead(files.PathOf("read.zip"));
            Assert.Equal(2, zip.Entries.Count);
            string Entry(string start)
            {
                using var reader = new StreamReader(zip.Entries.Single(entry => entry.FullName.StartsWith(start)).Open());
                return reader.ReadToEnd();
            }
            var journal = Entry(StringResources.GroupReadEventProfilesName);
            Assert.Contains(SpodesObject.OnOffEventProfile.GetDescription(), journal);
            Assert.Contains(SpodesObject.VoltageEventProfile.GetDescription(), journal);
            // The day archive within the range: yesterday's and today's midnight rows.
            var archive = Entry(SpodesObject.VirtualDayArchiveProfileWithScaler.GetDescription());
            Assert.Contains($"\n{DateTime.Today.AddDays(-1)};", archive);
            Assert.Contains($"\n{DateTime.Today};", archive);
            Assert.DoesNotContain($"\n{DateTime.Today.AddDays(-2)};", archive);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    /// <summary>
    /// Calendar preview: a second season switches the week from its start on, a special day
    /// overrides the week, and nothing is shown before the activation date.
    /// </summary>
    [AvaloniaFact]
    public async Task Calendar_SeasonsSwitchWeeks_SpecialDayWins_NothingBeforeActivation()
    {
        await AppHost.StartAsync();
        var page = Tariff;
        Compose(page);
        page.Week.AddWeek();
        page.Season.AddSeason();
        Pick(page.Season.Models[1].DatePicker, "1", 6, "-");
        page.Season.Models[1].SelectedWeek = "2";
        page.Year = 2027;
        page.ApplyNow = false;
        page.ActivationDate.SelectedDate = new DateTime(2027, 3, 10);
        page.ActivationDate.SelectedTime = TimeSpan.Zero;
        page.ApplyToCalendar();

        int? Profile(int month, int day) => page.Calendar[month - 1].Days[day - 1].CurrentTemplate?.DayModel.Index;
        // 9 and 10 March 2027 are a Tuesday and a Wednesday; 1 June a Tuesday (week 2: day 1).
        Assert.Equal(new int?[] { null, 2, 2, 1, 1 }, new[] { Profile(3, 9), Profile(3, 10), Profile(5, 31), Profile(6, 1), Profile(12, 15) });

        // A special day on 29 February of any year, in a year without that day, leaves the calendar whole.
        page.SpecialDay.AddDay();
        Pick(page.SpecialDay.Days[1].DatePicker, "29", 2, "-");
        page.SpecialDay.Days[1].SelectedDayIndex = "1";
        page.ApplyToCalendar();
        Assert.Equal(1, Profile(12, 15));
    }

    /// <summary>
    /// Seasons and special days carry a date with "any" parts (0xFFFF year, 0xFF weekday): the
    /// picker shows them as "-" and gives the same bytes back; a Sunday is weekday 7.
    /// </summary>
    [AvaloniaFact]
    public void DatePicker_KeepsAnyYearAndWeekday_AndCountsSundaySeven()
    {
        var bytes = new byte[] { 0xFF, 0xFF, 0x04, 0x01, 0xFF };
        var season = new CustomDlmsDatePickerModel(new DlmsDate(bytes));
        Assert.Equal(("1", "-", "-"), (season.SelectedDay, season.SelectedYear, season.SelectedDayOfWeek));
        Assert.Equal(bytes, season.GetDlmsDate().GetBytes());

        // 13 December 2026 is a Sunday.
        var sunday = new CustomDlmsDatePickerModel(new DlmsDate(new DateTime(2026, 12, 13)));
        Assert.Equal(new byte[] { 0x07, 0xEA, 12, 13, 7 }, sunday.GetDlmsDate().GetBytes());
    }

    /// <summary>
    /// *.iwc round trip: the clock's zone keeps its sign and "no zone" stays off; a limiter whose
    /// threshold has a positive scaler (1500 × 10 W) is saved and comes back.
    /// </summary>
    [AvaloniaFact]
    public async Task Iwc_KeepsZoneSignNoZoneAndPositiveScaler()
    {
        await AppHost.StartAsync();
        using var files = new FileDialogs();
        var write = Group.WritingViewModel;
        var clock = Overlay<ClockSetupViewModel>(write.ClockSetupUnit.OpenSelector);
        var limiters = Overlay<LimitersObjectViewModel>(write.LimiterSettingsUnit.OpenSelector);
        Main.CloseGroupSettings();
        write.ClockSetupUnit.IsEnabled = true;
        write.LimiterSettingsUnit.IsEnabled = true;
        limiters.Init(new LimiterSettingsModel
        {
            Values =
            {
                new LimiterSettings
                {
                    SpodesObject = SpodesObject.PowerLimiter,
                    ThresholdActiveWithScaler = new MeterValue<ScalableValue>(new ScalableValue(1500, new DlmsRegisterScalerUnitStructure(1, (DlmsUnit)27))),
                },
            },
        });

        clock.TimeZoneUsed = true;
        clock.TimeZoneIntValue = 180;
        await files.Pick("zone.iwc", write.Save);
        clock.TimeZoneUsed = false;
        await files.Pick("none.iwc", write.Save);

        limiters.Models.Clear();
        await files.Pick("zone.iwc", write.Open);
        Assert.Equal((true, 180), (clock.TimeZoneUsed, clock.TimeZoneIntValue));
        Assert.Equal(15000, limiters.Models.Single().ThresholdActiveWithScaler.DoubleValue);
        await files.Pick("none.iwc", write.Open);
        Assert.False(clock.TimeZoneUsed);
    }

    /// <summary>
    /// The editor a unit's Select button puts in the main window's overlay.
    /// </summary>
    private static T Overlay<T>(Action openSelector)
    {
        openSelector();
        Assert.True(Main.IsOverlayVisible);
        return Assert.IsType<T>(Main.OverlayContent);
    }

    /// <summary>
    /// A desktop main window whose open and save dialogs answer with a file of a temporary folder.
    /// The headless test app has no lifetime and its windows no dialogs, and Avalonia lets neither
    /// be set from outside once the app runs, so both go in through their fields.
    /// </summary>
    private sealed class FileDialogs : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("prinofen-").FullName;
        private string? _answer;

        public FileDialogs()
        {
            var window = new Window();
            typeof(TopLevel).GetField("_storageProvider", BindingFlags.NonPublic | BindingFlags.Instance)!
                .SetValue(window, Dialogs());
            SetLifetime(Stub.Of<IClassicDesktopStyleApplicationLifetime>(member => member == "get_MainWindow" ? window : Stub.None));
        }

        private static void SetLifetime(IApplicationLifetime? lifetime) =>
            typeof(Application).GetField("_applicationLifetime", BindingFlags.NonPublic | BindingFlags.Instance)!
                .SetValue(Application.Current, lifetime);

        public string PathOf(string name) => Path.Combine(_folder, name);

        /// <summary>
        /// Runs the command; its dialog answers with this file.
        /// </summary>
        public async Task Pick(string name, Func<Task> command)
        {
            _answer = PathOf(name);
            try
            {
                await command();
            }
            finally
            {
                _answer = null;
            }
        }

        /// <summary>
        /// Open and save answer with the chosen file, or are cancelled when there is none.
        /// </summary>
        private IStorageProvider Dialogs() => Stub.Of<IStorageProvider>(member => member switch
        {
            "OpenFilePickerAsync" => Task.FromResult<IReadOnlyList<IStorageFile>>(_answer is null ? [] : [FileAt(_answer)]),
            "SaveFilePickerAsync" => Task.FromResult(_answer is null ? null : FileAt(_answer)),
            _ => Stub.None,
        });

        private static IStorageFile FileAt(string path) => Stub.Of<IStorageFile>(member => member switch
        {
            "get_Path" => new Uri(path),
            "get_Name" => Path.GetFileName(path),
            _ => Stub.None,
        });

        public void Dispose()
        {
            SetLifetime(null);
            Directory.Delete(_folder, true);
        }
    }

    /// <summary>
    /// Avalonia's platform interfaces cannot be implemented in code, so the dialogs are stand-ins
    /// built at run time: a member answers as the given function says, or with an empty value.
    /// </summary>
    public class Stub : DispatchProxy
    {
        public static readonly object None = new();
        private Func<string, object?> _answer = _ => None;

        public static T Of<T>(Func<string, object?> answer) where T : class
        {
            var stub = Create<T, Stub>();
            ((Stub)(object)stub)._answer = answer;
            return stub;
        }

        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            var answer = _answer(method!.Name);
            if (answer != None)
                return answer;
            var type = method.ReturnType;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, [null]);
            return type == typeof(Task) ? Task.CompletedTask : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
