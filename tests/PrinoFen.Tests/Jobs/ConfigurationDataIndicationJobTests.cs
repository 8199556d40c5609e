using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless.XUnit;
using Avalonia.Platform.Storage;
using System.Reflection;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using MeterSimulator;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Archive;
using PrinoFen.ViewModels;
using PrinoFen.ViewModels.Archives;
using PrinoFen.ViewModels.Configuration.Archive;
using PrinoFen.ViewModels.Configuration.AveragePower;
using PrinoFen.ViewModels.Configuration.ImpulseSettings;
using PrinoFen.ViewModels.Configuration.Indication;
using PrinoFen.ViewModels.Configuration.PushSetup;
using PrinoFen.ViewModels.Configuration.Resistance;
using PrinoFen.ViewModels.Configuration.UserData;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using Xunit;

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// User data (metering point, transformation coefficients), pulse output, archive
/// settings (reset, load-profile periods, billing day), push setup, average-power period,
/// resistance and indication (modes and their *.iti file, LCD, tamper). Each value is written
/// through its page and read back after a reconnect to the same stand-in.
/// </summary>
public class ConfigurationDataIndicationJobTests
{
    private static PassportInformationViewModel Passport => AppHost.Get<PassportInformationViewModel>();

    /// <summary>
    /// Polls done every 25 ms, at most 200 times (about five seconds plus the time done itself
    /// takes), then asserts it once more, so a condition that never comes true fails the test
    /// instead of returning quietly.
    /// </summary>
    private static async Task Until(Func<bool> done)
    {
        for (var i = 0; i < 200 && !done(); i++)
        {
            await Task.Delay(25);
        }
        Assert.True(done());
    }

    private static ConnectionSettingsViewModel Connection => AppHost.Get<ConnectionSettingsViewModel>();

    /// <summary>
    /// A connect reads the passport half a second later; a request sent meanwhile is refused as
    /// busy, so the pages wait for that read, as a user does.
    /// </summary>
    private static Task Ready() => Until(() => Passport.Items.Count > 0 && Connection.IsMeterActionAvailable);

    /// <summary>
    /// The pages are taken after the connect, when the driver that lists their choices is loaded.
    /// </summary>
    private static async Task<Meter> ConnectAsync()
    {
        // Emptying the list first makes Ready wait for the passport read of this connect, not pass
        // at once on a list an earlier test left filled.
        Passport.Items = new();
        var meter = await AppHost.ConnectTcpAsync();
        await Ready();
        return meter;
    }

    private static async Task Reconnect()
    {
        await Connection.Disconnect();
        // Same reason as in ConnectAsync: Ready must see this connect's passport read, not the
        // previous one.
        Passport.Items = new();
        await Connection.Connect();
        await Ready();
    }

    [AvaloniaFact]
    public async Task UserData_MeteringPointAndCoefficients_ReadBackAfterReconnect()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<UserDataViewModel>();
            var point = page.MeteringPointData;
            point.Data = "PS-77/Kv-12";
            Assert.True(await point.Write());

            var ratios = page.TransformationCoefficientsConfiguration;
            ratios.AmperageTransformationCoefficient = 150;
            ratios.VoltageTransformationCoefficient = 100;
            ratios.ApplyTransformationRatios.Value = true;
            // A successful write of the ratios closes the connection.
            Assert.True(await ratios.Write());
            Assert.False(ratios.IsConnected);

            await Reconnect();
            // Each field is set to a value other than the written one, so the Until below can only
            // pass once Read has brought the meter's value in.
            point.Data = string.Empty;
            ratios.AmperageTransformationCoefficient = 1;
            ratios.ApplyTransformationRatios.Value = false;
            point.Read();
            await Until(() => point.Data == "PS-77/Kv-12");
            ratios.Read();
            await Until(() => ratios.AmperageTransformationCoefficient == 150);
            // Checked directly once the amperage value has arrived, because the same Read fills
            // both coefficients and the flag.
            Assert.Equal(100, ratios.VoltageTransformationCoefficient);
            Assert.True(ratios.ApplyTransformationRatios.Value);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task PulseOutput_ModeReadThenWrittenAndReadBackAfterReconnect()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<ImpulseSettingsViewModel>().Model;
            var modes = page.Modes;
            // The stand-in starts in the first mode of the driver (output 0, telemetry 1).
            foreach (var mode in modes)
            {
                mode.IsSelected = mode == modes[2];
            }
            page.Read();
            await Until(() => modes[0].IsSelected);

            foreach (var mode in modes)
            {
                // Exactly one mode is selected for the write, here the fourth in the driver's
                // list.
                mode.IsSelected = mode == modes[3];
            }
            Assert.True(await page.Write());

            await Reconnect();
            foreach (var mode in modes)
            {
                mode.IsSelected = mode == modes[0];
            }
            page.Read();
            // modes[0] is also required to be unselected, which shows that Read replaced the
            // selection instead of adding to it.
            await Until(() => modes[3].IsSelected && !modes[0].IsSelected);

            // A device state that matches no mode clears the choice; Write then reports a failure.
            page.Init(new ImpulseOutputModel { ImpulseOutputState = 0 });
            Assert.False(await page.Write());
            // A driver whose mode list is empty leaves the page without modes.
            var empty = new ImpulseViewModel();
            empty.SetDriver(new RenrilioDriver { Id = "NoPulse", UIModels = new UIModels { ImpulseModes = new() } });
            Assert.Empty(empty.Modes);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task ArchiveReset_EmptiesTheTickedArchiveOnly()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<ArchiveConfigurationViewModel>().ResetArchiveViewModel;
            var archives = AppHost.Get<ArchivesViewModel>();
            // Reading Archive4 before the reset shows it held records, so an empty Archive4
            // afterwards comes from the reset; the test expects Archive4 to be the archive
            // DayArchiveProfile names and Archive5 one that the reset leaves alone.
            Assert.True(await archives.Archive4.UpdateArchive(null, null));
            Assert.NotEmpty(archives.Archive4.ArchivesData);

            // Only DayArchiveProfile is handed to Init, so that one archive is the one ticked for
            // the reset.
            page.Init([SpodesObject.DayArchiveProfile]);
            Assert.True(await page.Reset());

            await Reconnect();
            Assert.True(await archives.Archive4.UpdateArchive(null, null));
            Assert.Empty(archives.Archive4.ArchivesData);
            Assert.True(await archives.Archive5.UpdateArchive(null, null));
            Assert.NotEmpty(archives.Archive5.ArchivesData);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task ArchivePeriodsAndBillingDay_ReadBackAfterReconnect()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<ArchiveConfigurationViewModel>();
            var first = page.LoadArchiveArchivePeriod;
            var second = page.SecondLoadArchiveArchivePeriod;
            var billing = page.ArchiveBillingPeriod;
            // The stand-in starts at 30 and 10 minutes and the last day of the month.
            // One request at a time, as the disabled buttons make a user do.
            billing.IsLastDay = false;
            first.Init(60);
            second.Init(60);
            billing.Read();
            await Until(() => billing.IsLastDay);
            first.Read();
            await Until(() => first.SelectedPeriod.Value == 1800);
            second.Read();
            await Until(() => second.SelectedPeriod.Value == 600);

            // The new values are 900 s (15 minutes) and 3600 s (one hour); billing moves from the
            // last day of the month to day 15.
            first.Init(900);
            second.Init(3600);
            billing.IsLastDay = false;
            billing.IsDate = true;
            billing.SelectedDateValue = 15;
            Assert.True(await first.Write());
            Assert.True(await second.Write());
            Assert.True(await billing.Write());

            await Reconnect();
            // Other values again before reading, as in the first part of the test.
            first.Init(60);
            second.Init(60);
            billing.IsDate = false;
            billing.SelectedDateValue = 1;
            first.Read();
            await Until(() => first.SelectedPeriod.Value == 900);
            second.Read();
            await Until(() => second.SelectedPeriod.Value == 3600);
            billing.Read();
            await Until(() => billing.IsDate);
            Assert.Equal(15, billing.SelectedDateValue);

            // An interval that is not in the list (4 minutes) leaves the shown one as it was.
            Assert.True(await new BaseArchivePeriodService(SpodesObject.LoadProfilePeriod).WritePeriod(240, MeterManager.Instance));
            // Counts the status messages that announce a finished read; the shown period does not
            // change here, so it cannot serve as the sign that Read is done.
            var finished = 0;
            var recipient = new object();
            // Registered before Read starts, so the finish message cannot go out before anyone
            // listens.
            StrongReferenceMessenger.Default.Register<StatusMessage>(recipient, (_, msg) => finished += msg.Message == StringResources.ReadFinish ? 1 : 0);
            first.Read();
            await Until(() => finished == 1);
            // StrongReferenceMessenger holds the recipient strongly, so the handler is removed
            // here or it would go on counting in later tests.
            StrongReferenceMessenger.Default.UnregisterAll(recipient);
            // A short pause after the finish message lets any later update of the page happen
            // before the assertion that 900 is still shown.
            await Task.Delay(100);
            Assert.Equal(900u, first.SelectedPeriod.Value);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task PushSetup_ReadBackAfterReconnect()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<PushSetupViewModel>();
            // This page's Read is awaited, so its values can be asserted at once without Until.
            await page.Read();
            Assert.Equal((byte)3, page.NumberOfRetries.Value);
            // The destination comes back formatted: each octet padded to three places and the port
            // to six, with spaces in the unused places.
            Assert.Equal("127.  0.  0.  1:  4060", page.Destination);

            page.NumberOfRetries.Value = 5;
            page.RepetitionDelay.Value = 120;
            page.SelectedMessageType = page.MessageTypes[1];
            // What the masked box hands over: unused places as prompt characters.
            page.Destination = "192.168.__1._10:__4061";
            Assert.True(await page.Write());

            await Reconnect();
            page.NumberOfRetries.Value = 0;
            page.SelectedMessageType = page.MessageTypes[0];
            await page.Read();
            Assert.Equal((byte)5, page.NumberOfRetries.Value);
            Assert.Equal((ushort)120, page.RepetitionDelay.Value);
            Assert.Equal(page.MessageTypes[1], page.SelectedMessageType);
            // The prompt characters written as unused places come back as spaces, in the same
            // padded form as the first read.
            Assert.Equal("192.168.  1. 10:  4061", page.Destination);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task AveragePowerPeriod_ReadBackAfterReconnect()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<AveragePowerViewModel>();
            // 900 is written and 1 set before the read, so the Until can pass only on the meter's
            // value.
            page.Period = 900;
            Assert.True(await page.Write());

            await Reconnect();
            page.Period = 1;
            page.Read();
            await Until(() => page.Period == 900);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Resistance_KeepsTheMeterScalerAndReadsBackAfterReconnect()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<ResistanceViewModel>();
            await page.Read();
            Assert.Equal(0.25, page.LineResistance.DoubleValue!.Value, 9);
            Assert.Equal(0.1, page.TransformationResistance.DoubleValue!.Value, 9);

            page.LineResistance.DoubleValue = 0.5;
            page.TransformationResistance.DoubleValue = 0.125;
            Assert.True(await page.Write());

            await Reconnect();
            // Set to 9 so that the read has to replace it with the value written before the
            // reconnect.
            page.LineResistance.DoubleValue = 9;
            await page.Read();
            Assert.Equal(0.5, page.LineResistance.DoubleValue!.Value, 9);
            Assert.Equal(0.125, page.TransformationResistance.DoubleValue!.Value, 9);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task IndicationModesLcdAndTamper_ReadBackAfterReconnect()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<IndicationPageViewModel>();
            var modes = page.IndicationSettings;
            var lcd = page.OtherLCDSettings;
            var tamper = page.TamperSettings;
            // The pages are singletons: what an earlier test left is cleared first.
            modes.Modes.Clear();
            modes.Read();
            await Until(() => modes.Modes.Count == 3 && modes.SwitchTime.Value == 10);

            // Cycle 2 gets A- T1 and the second screen of cycle 1 goes.
            modes.NewCycle = 2;
            modes.SelectedNewMode = modes.AvailableIndicationModeModels.First(m => m.Mode == IndicationMode.AccumulatedEnergyAMinusT1);
            modes.AddMode();
            // After AddMode the list holds A+ T1, A+ T2 and A+ T3 in cycle 1, then A- T1 in cycle
            // 2; Modes[1] is A+ T2, so the written list again holds three entries, which is why
            // the read below waits for a count of 3.
            modes.SelectedMode = modes.Modes[1];
            modes.RemoveMode();
            modes.SwitchTime.Value = 15;
            Assert.True(await modes.Write());

            lcd.SelectedMode = lcd.AvailableModeModels.Single(m => m.Mode == LcdSettings.OnAndOff);
            Assert.True(await lcd.Write());

            foreach (var flag in tamper.Models)
            {
                // Three flags are chosen; after the reconnect all are cleared, and the read is
                // waited for until exactly three are set again.
                flag.IsSelected = flag.Mode is TamperMode.DeviceCover or TamperMode.ElectricCover or TamperMode.Programming;
            }
            Assert.True(await tamper.Write());

            await Reconnect();
            modes.Modes.Clear();
            // The LCD choice is reset to the list's first entry, so the Until below passes only
            // once the read brings back OnAndOff.
            lcd.SelectedMode = lcd.AvailableModeModels[0];
            foreach (var flag in tamper.Models)
            {
                flag.IsSelected = false;
            }
            modes.Read();
            await Until(() => modes.Modes.Count == 3);
            lcd.Read();
            await Until(() => lcd.SelectedMode.Mode == LcdSettings.OnAndOff);
            tamper.Read();
            await Until(() => tamper.Models.Count(m => m.IsSelected) == 3);
            Assert.Equal((byte)15, modes.SwitchTime.Value);
            Assert.Equal(
                new (byte, IndicationMode)[]
                {
                    (1, IndicationMode.AccumulatedEnergyAPlusT1),
                    (1, IndicationMode.AccumulatedEnergyAPlusT3),
                    (2, IndicationMode.AccumulatedEnergyAMinusT1)
                },
                modes.Modes.Select(m => (m.Cycle, m.Mode)));
            Assert.True(tamper.Models.Single(m => m.Mode == TamperMode.Programming).IsSelected);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task IndicationFile_SavedAndOpenedBack()
    {
        // A unique name in the temp folder keeps runs apart; the file is deleted in finally.
        var file = Path.Combine(Path.GetTempPath(), $"modes-{Guid.NewGuid():N}.iti");
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<IndicationPageViewModel>().IndicationSettings;
            // Must be in place before Save and Open, which reach their file dialogs through the
            // application's main window.
            UseMainWindowPicking(file);
            page.Modes.Clear();
            page.Read();
            await Until(() => page.Modes.Count == 3 && page.SwitchTime.Value == 10);
            await page.Save();
            // The saved JSON keeps the modes in a dictionary keyed by cycle, here cycle 1.
            Assert.Contains("\"Modes\":{\"Value\":{\"1\":[", File.ReadAllText(file));

            page.Modes.Clear();
            // Set to 1 so that only Open can bring back 10.
            page.SwitchTime.Value = 1;
            await page.Open();
            Assert.Equal((byte)10, page.SwitchTime.Value);
            Assert.Equal(
                [IndicationMode.AccumulatedEnergyAPlusT1, IndicationMode.AccumulatedEnergyAPlusT2, IndicationMode.AccumulatedEnergyAPlusT3],
                page.Modes.Select(m => m.Mode));

            // A file that is not an indication file leaves the list as it is.
            File.WriteAllText(file, "not json");
            // Open on text that is not JSON is expected to leave the three modes loaded above in
            // place.
            await page.Open();
            Assert.Equal(3, page.Modes.Count);
        }
        finally
        {
            // Removing the lifetime again keeps later tests from reaching this window and its
            // fixed file.
            UseMainWindowPicking(null);
            File.Delete(file);
            await AppHost.DisconnectAsync(meter);
        }
    }

    /// <summary>
    /// Gives the app a main window whose file dialogs pick the given file, or takes it away
    /// (null). The headless test app has no lifetime and its windows no dialogs, and Avalonia
    /// lets neither be set from outside once the app runs, so both go in through their fields.
    /// </summary>
    private static void UseMainWindowPicking(string? file)
    {
        // Stays null when no file is given, which leaves the application without a lifetime.
        ClassicDesktopStyleApplicationLifetime? lifetime = null;
        if (file is not null)
        {
            var window = new Window();
            // The storage provider is put into TopLevel's private field, so the window's file
            // dialogs answer through the Picker proxy.
            typeof(TopLevel).GetField("_storageProvider", BindingFlags.NonPublic | BindingFlags.Instance)!
                .SetValue(window, Picker.For<IStorageProvider>(file));
            lifetime = new ClassicDesktopStyleApplicationLifetime { MainWindow = window };
        }
        typeof(Application).GetField("_applicationLifetime", BindingFlags.NonPublic | BindingFlags.Instance)!
            .SetValue(Application.Current, lifetime);
    }

    /// <summary>
    /// A file dialog that always picks one path, and that file. Avalonia lets no user code
    /// implement its storage interfaces, so they are answered through a proxy.
    /// </summary>
    public class Picker : DispatchProxy
    {
        private string _path = string.Empty;

        public static T For<T>(string path)
        {
            // Create builds an object that implements T and hands every call to Invoke; the cast
            // through object reaches the Picker underneath to set its path.
            var proxy = Create<T, Picker>();
            ((Picker)(object)proxy!)._path = path;
            return proxy;
        }

        /// <summary>
        /// One class serves both interfaces: the provider's pickers return a file proxy for the
        /// same path (one file in the list for Open), the file gives its Path as a Uri and its Name
        /// from the path, Dispose does nothing, and any other member throws, so an unexpected call
        /// fails the test by name.
        /// </summary>
        protected override object? Invoke(MethodInfo? method, object?[]? args) => method!.Name switch
        {
            nameof(IStorageProvider.SaveFilePickerAsync) => Task.FromResult<IStorageFile?>(For<IStorageFile>(_path)),
            nameof(IStorageProvider.OpenFilePickerAsync) => Task.FromResult<IReadOnlyList<IStorageFile>>([For<IStorageFile>(_path)]),
            "get_Path" => new Uri(_path),
            "get_Name" => Path.GetFileName(_path),
            "Dispose" => null,
            _ => throw new NotSupportedException(method.Name)
        };
    }
}
