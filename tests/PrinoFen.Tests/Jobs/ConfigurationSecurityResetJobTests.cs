/*
 * Drives the app's configuration pages against a simulated meter over TCP, resolving each view
 * model through AppHost. Each test connects, changes a page and checks the value again after
 * Reconnect. Reconnect opens a new association through the connection page, so a value only passes
 * if the meter kept it. Page methods that return void are followed by Until, which polls
 * Main.Status for ReadFinish, WriteFinish or ResetFinish. Methods returning Task<bool> are awaited
 * and their result asserted. Every test releases the meter through AppHost.DisconnectAsync in
 * finally.
 */
using Avalonia.Headless.XUnit;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;
using MeterSimulator;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.CurrentReadings;
using PrinoFen.ViewModels.Configuration.DayZones;
using PrinoFen.ViewModels.Configuration.EventProfiles;
using PrinoFen.ViewModels.Configuration.Gateway;
using PrinoFen.ViewModels.Configuration.IEC;
using PrinoFen.ViewModels.Configuration.Password;
using PrinoFen.ViewModels.Configuration.Theresholds;
using PrinoFen.ViewModels.EventProfiles;
using PrinoFen.ViewModels.MainView;
using PrinoFen.ViewModels.NetworkParameters;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;
using Xunit;

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// The password page (passwords, security setup, policy, suite, key change),
/// current readings (resets, angle direction), gateway, event journal reset, thresholds, day zones
/// and IEC settings, each written and read back after a reconnect.
/// </summary>
public class ConfigurationSecurityResetJobTests
{
    /// <summary>
    /// Resolved from AppHost on every access; its Status text is what most waits below poll.
    /// </summary>
    private static MainViewModel Main => AppHost.Get<MainViewModel>();

    /// <summary>
    /// Checks up to 200 times, 25 ms apart, so about 5 s. It then asserts the condition, so a
    /// timeout fails the test at the wait itself and not at a later, less telling assertion.
    /// </summary>
    private static async Task Until(Func<bool> done)
    {
        for (var i = 0; i < 200 && !done(); i++)
        {
            await Task.Delay(25);
        }
        Assert.True(done());
    }

    /// <summary>
    /// After a connect the passport page reads the meter and holds the link; a user waits for it
    /// the same way (the page buttons are disabled meanwhile).
    /// </summary>
    private static async Task<Meter> ConnectAsync()
    {
        var meter = await AppHost.ConnectTcpAsync();
        // ConnectTcpAsync returns once the link is up, but the passport read still runs, so Ready
        // is awaited before any page is used.
        await Ready();
        return meter;
    }

    /// <summary>
    /// Both must hold: the passport read has finished and the password page allows meter actions
    /// again. Status alone could show ReadFinish before the buttons are enabled.
    /// </summary>
    private static Task Ready() => Until(() =>
        Main.Status == StringResources.ReadFinish && AppHost.Get<PasswordConfigurationViewModel>().IsMeterActionAvailable);

    /// <summary>
    /// Connects again through the connection page as the given client type, keeping the secrets
    /// the page holds unless told otherwise.
    /// </summary>
    private static async Task Reconnect(UserType user, Action<PasswordSettingsModel>? secrets = null)
    {
        var connection = AppHost.Get<ConnectionSettingsViewModel>();
        // Disconnecting first makes the client type and secrets chosen below apply to the next
        // association, not the current one.
        await connection.Disconnect();
        connection.PasswordSettings.SelectedClientType = connection.PasswordSettings.ClientTypes.First(c => c.UserType == user);
        // Runs after the client type is chosen; with null the page's stored secrets are used
        // unchanged.
        secrets?.Invoke(connection.PasswordSettings);
        await connection.Connect();
        await Ready();
    }

    /// <summary>
    /// Reads the password page's flag, which the tests use as the sign that an association is open.
    /// </summary>
    private static bool Connected => AppHost.Get<PasswordConfigurationViewModel>().IsConnected;

    [AvaloniaFact]
    public async Task Passwords_ShortOneRefused_NewOnesOpenTheNextSession()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<PasswordConfigurationViewModel>();
            page.SelectedClientType = page.ClientTypes.First(c => c.UserType == UserType.Configurator);
            // Four characters are refused: Write returns false and only the status text changes,
            // so the session stays open.
            page.Password = page.PasswordConfirm = "1234";
            Assert.False(await page.Write());
            Assert.Equal(StringResources.PasswordIsShort, Main.Status);

            page.Password = page.PasswordConfirm = "8765432187654321";
            // Sixteen characters are accepted. The next assertion shows that writing the
            // configurator password ends the association, so Reconnect must pass the new password.
            Assert.True(await page.Write());
            Assert.False(Connected);
            await Reconnect(UserType.Configurator, p => p.ConfiguratorPassword.SetValue("8765432187654321"));
            Assert.True(Connected);

            page.SelectedClientType = page.ClientTypes.First(c => c.UserType == UserType.Reader);
            // For the reader, eight characters are accepted; the reconnect below proves that the
            // meter stored them.
            page.Password = page.PasswordConfirm = "87654321";
            Assert.True(await page.Write());
            await Reconnect(UserType.Reader, p => p.ReaderPassword.SetValue("87654321"));
            Assert.True(Connected);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task SecuritySetup_ReadsPolicySuiteTitles_PolicyAndSuiteWrittenReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var setup = AppHost.Get<PasswordConfigurationViewModel>().SecuritySetup;
            // Read returns nothing, so completion is seen only through Main.Status.
            setup.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            // Starting values of the simulated meter: AES-GCM-128 suite, no policy and the system
            // title shown.
            Assert.Equal(StringResources.SecuritySuiteAesGcm128, setup.SecuritySuite);
            Assert.Equal(StringResources.AvailableSecurityPolicyNone, setup.SecurityPolicy);
            Assert.Equal("NME00001", setup.ServerSystemTitle);

            setup.SelectedSecurityPolicy = setup.SecurityPolicyItems.First(p => p.SecurityPolicy == AvailableSecurityPolicy.EncryptionAndAuth);
            // Policy and suite are written one after the other, each waited on separately.
            setup.WriteNewPolicy();
            await Until(() => Main.Status == StringResources.WriteFinish);
            setup.SelectedSecuritySuite = setup.SecuritySuiteItems.First(s => s.SecuritySuite == SecuritySuite.KuznechikCtrCMAC);
            setup.WriteNewSuite();
            await Until(() => Main.Status == StringResources.WriteFinish);

            // A plain Configurator reconnect with the page's stored secrets; Ready must succeed
            // before the new suite and policy are read back.
            await Reconnect(UserType.Configurator);
            setup.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            Assert.Equal(SecuritySuite.KuznechikCtrCMAC, setup.CurrentSecuritySuite);
            Assert.Equal(StringResources.AvailableSecurityPolicyEncryptionAndAuth, setup.SecurityPolicy);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task AesKeyChange_WrongKekLengthRefused_NewUnicastKeyOpensCipheredSession()
    {
        var meter = await ConnectAsync();
        try
        {
            var setup = AppHost.Get<PasswordConfigurationViewModel>().SecuritySetup;
            setup.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            Assert.Equal(SecuritySuite.AesGcm128, setup.CurrentSecuritySuite);
            var keys = setup.AesKeyChangeModel;
            // Thirty hex digits, 15 bytes, one short of a 16-byte key. WriteNewKeys rejects it
            // before any exchange, so the status is checked at once without waiting.
            keys.CurrentKEK.Key = "000102030405060708090A0B0C0D0E";
            keys.WriteUnicast = true;
            keys.NewGlobalUnicastKey.Key = "F0F1F2F3F4F5F6F7F8F9FAFBFCFDFEFF";
            setup.WriteNewKeys();
            Assert.Equal(StringResources.KeyInputWrongLength, Main.Status);

            // Thirty-two hex digits make the required 16 bytes, so this write goes to the meter.
            keys.CurrentKEK.Key = "000102030405060708090A0B0C0D0E0F";
            setup.WriteNewKeys();
            await Until(() => Main.Status == StringResources.WriteFinish);

            // A ciphered client with the AES suite and the new unicast key. The association only
            // opens if the meter now holds that key.
            await Reconnect(UserType.ConfiguratorEncryptionAuth, p =>
            {
                p.SelectedSecuritySuite = p.SecuritySuites.First(s => s.SecuritySuite == SecuritySuite.AesGcm128);
                p.UnicastEncryptionKey.Key = "F0F1F2F3F4F5F6F7F8F9FAFBFCFDFEFF";
            });
            Assert.True(Connected);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task KuznKeyChange_AfterSuiteChange_NewKeyOpensCipheredSession()
    {
        var meter = await ConnectAsync();
        try
        {
            var setup = AppHost.Get<PasswordConfigurationViewModel>().SecuritySetup;
            // The suite is switched to Kuznyechik first and confirmed by a read, so the key change
            // below uses the Kuznyechik model and its 64-byte keys.
            setup.SelectedSecuritySuite = setup.SecuritySuiteItems.First(s => s.SecuritySuite == SecuritySuite.KuznechikCtrCMAC);
            setup.WriteNewSuite();
            await Until(() => Main.Status == StringResources.WriteFinish);
            setup.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            Assert.Equal(SecuritySuite.KuznechikCtrCMAC, setup.CurrentSecuritySuite);

            // Sixty-four bytes, each 0xC0 XOR its index: i=0 gives C0 and i=63 (0x3F) gives FF, so
            // 128 hex digits in all.
            var newKey = string.Concat(Enumerable.Range(0, 64).Select(i => (0xC0 ^ i).ToString("X2")));
            var keys = setup.KuznKeyChangeModel;
            // The current KEK here is bytes 00 to 3F in order, 64 bytes.
            keys.CurrentKEK.Key = string.Concat(Enumerable.Range(0, 64).Select(i => i.ToString("X2")));
            keys.WriteUnicast = true;
            keys.NewGlobalUnicastKey.Key = newKey;
            setup.WriteNewKeys();
            await Until(() => Main.Status == StringResources.WriteFinish);

            await Reconnect(UserType.ConfiguratorEncryptionAuth, p =>
            {
                p.SelectedSecuritySuite = p.SecuritySuites.First(s => s.SecuritySuite == SecuritySuite.KuznechikCtrCMAC);
                // The connection page takes the Kuznyechik key from KuznKey, so the new key must
                // be set there for the ciphered reconnect to open.
                p.KuznKey.Key = newKey;
            });
            Assert.True(Connected);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task CurrentReadings_ResetsZeroEnergyAndMaxPower_AngleDirectionWrittenReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<CurrentReadingsViewModel>();
            var energy = AppHost.Get<ViewModels.Energy.EnergyViewModel>();
            var network = AppHost.Get<NetworkParametersViewModel>();
            // Returns the phase A maximum active power from the network table as text; callers
            // parse it to compare with zero.
            string MaxPowerA() => network.Table.Items.First(i => i.SpodesObj == SpodesObject.MaximumActivePowerPhaseA).Value;

            page.CurrentReadingsReset.ResetCurrentReadings();
            // ResetCurrentReadings is not awaited, so completion is seen through the ResetFinish
            // status.
            await Until(() => Main.Status == StringResources.ResetFinish);
            energy.Read();
            // Waits for both the status and at least one row, so the last row indexed below
            // exists.
            await Until(() => Main.Status == StringResources.ReadFinish && energy.TableModels.Count > 0);
            Assert.Equal(0, double.Parse(energy.TableModels[^1].ActiveImport));

            Assert.True(await network.Update());
            // The maximum must be non-zero before the reset; otherwise the zero checked afterwards
            // would prove nothing.
            Assert.NotEqual(0, double.Parse(MaxPowerA()));
            page.CurrentReadingsReset.ResetMaxPower();
            await Until(() => Main.Status == StringResources.ResetFinish);
            Assert.True(await network.Update());
            Assert.Equal(0, double.Parse(MaxPowerA()));

            page.AngleDirection.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            Assert.False(page.AngleDirection.IsDefaultAngleDirection);
            page.AngleDirection.IsDefaultAngleDirection = true;
            Assert.True(await page.AngleDirection.Write());
            await Reconnect(UserType.Configurator);
            // The flag is set back to false locally before Read, so the true seen afterwards can
            // only come from the meter.
            page.AngleDirection.IsDefaultAngleDirection = false;
            page.AngleDirection.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            Assert.True(page.AngleDirection.IsDefaultAngleDirection);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Gateway_TypeAndTimeoutWrittenReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<GatewayViewModel>();
            page.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            // Starting values of the simulated meter: gateway deactivated and a 60 s timeout.
            Assert.Equal(GatewayType.Deactivated, page.SelectedGatewayType.GatewayType);
            Assert.Equal(60u, page.GatewayTimeout.Value);

            page.SelectedGatewayType = page.GatewayTypes.First(t => t.GatewayType == GatewayType.GsmRsOne);
            page.GatewayTimeout.Value = 120;
            Assert.True(await page.Write());
            await Reconnect(UserType.Configurator);
            page.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            Assert.Equal(GatewayType.GsmRsOne, page.SelectedGatewayType.GatewayType);
            Assert.Equal(120u, page.GatewayTimeout.Value);
            // After switching to GsmRsOne, the meter reports the gateway as active.
            Assert.Equal(StringResources.GatewayConnectionStatusActive, page.GatewayStatus);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task EventJournalReset_EmptiesTheCheckedJournalOnly()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<EventProfilesConfigurationViewModel>().ResetModel;
            var journals = AppHost.Get<EventProfilesViewModel>();
            // Checks only the given profile in the journal selector, reads the journals again
            // without the flag Update takes, and returns the row count. This shows one journal's
            // contents in isolation.
            async Task<int> Rows(SpodesObject profile)
            {
                foreach (var item in journals.SelectorModel.AvailableEvents)
                    item.IsChecked = item.EventProfileObject == profile;
                Assert.True(await journals.Update(false));
                return journals.Items.Count;
            }

            // Only the voltage journal is checked in the reset model, so Reset should empty just
            // that one.
            page.AvailableEvents.First(e => e.EventProfileObject == SpodesObject.VoltageEventProfile).IsChecked = true;
            Assert.True(await page.Reset());
            Assert.Equal(0, await Rows(SpodesObject.VoltageEventProfile));
            // The amperage journal still has rows, which shows the reset did not reach the
            // unchecked journal.
            Assert.NotEqual(0, await Rows(SpodesObject.AmperageEventProfile));
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Thresholds_WrittenReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<TheresholdsPageViewModel>().Theresholds;
            // This Read is awaited, so the status is checked directly rather than polled.
            await page.Read();
            Assert.Equal(StringResources.ReadFinish, Main.Status);
            page.MaxAmperageThreshold.DoubleValue = 80;
            page.LowVoltageThreshold.DoubleValue = 190.5;
            page.CommitPermissionActiveExport.Value = true;
            Assert.True(await page.Write());

            await Reconnect(UserType.Configurator);
            // The amperage value is zeroed before Read, so the 80 asserted afterwards has to come
            // from the meter.
            page.MaxAmperageThreshold.DoubleValue = 0;
            await page.Read();
            Assert.Equal(80, page.MaxAmperageThreshold.DoubleValue);
            Assert.Equal(190.5, page.LowVoltageThreshold.DoubleValue);
            Assert.True(page.CommitPermissionActiveExport.Value);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task DayZones_MarksAndThresholdsWrittenReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<DayZonesViewModel>();
            await page.Read();
            Assert.Equal(StringResources.ReadFinish, Main.Status);
            // AddNewMark appends a mark, so Marks[^1] is the new one.
            page.AddNewMark();
            page.Marks[^1].Time = new TimeSpan(22, 0, 0);
            page.Marks[^1].SelectedValue = StringResources.ZoneTypeLow;
            page.HighPowerZoneThereshold.DoubleValue = 5000;
            // Write is not awaited and returns nothing, hence the WriteFinish poll.
            page.Write();
            await Until(() => Main.Status == StringResources.WriteFinish);

            await Reconnect(UserType.Configurator);
            await page.Read();
            // Contains is used because the marks read back include the existing ones. The mark
            // written as ZoneTypeLow is expected back as tariff 2.
            Assert.Contains(page.Marks, m => m.Time == new TimeSpan(22, 0, 0) && m.GetTariff() == 2);
            Assert.Equal(5000, page.HighPowerZoneThereshold.DoubleValue);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Iec_UnknownTimeZoneNamed_SettingsWrittenReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var page = AppHost.Get<IECViewModel>();
            page.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            // The simulated meter starts with 180.
            Assert.Equal(180, page.TimeZoneIntValue);
            page.TimeZoneIntValue = 1000;
            // Assigning 1000, which matches no known zone, sets the description to
            // TimeZoneNotFound. Nothing is written to the meter for that.
            Assert.Equal(StringResources.TimeZoneNotFound, page.TimezoneDescription);

            page.TimeZoneIntValue = 300;
            page.TimezoneIsCorrectionEnabled = false;
            page.RelativeVoltageThreshold.DoubleValue = 15;
            Assert.True(await page.Write());
            await Reconnect(UserType.Configurator);
            page.Read();
            await Until(() => Main.Status == StringResources.ReadFinish);
            Assert.Equal(300, page.TimeZoneIntValue);
            Assert.False(page.TimezoneIsCorrectionEnabled);
            Assert.Equal(15, page.RelativeVoltageThreshold.DoubleValue);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }
}
