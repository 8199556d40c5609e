/*
 * Exercises the connection page, resolved through AppHost, over each interface. TCP client and TCP
 * server modes run against the simulator on loopback ports. Serial, optical and CSD links use
 * PtyMeter, which joins two pseudo-terminals with socat and runs the simulator on one end. Most
 * tests configure the page with SelectInterface and SelectClient, clear the passport and connect,
 * and they count a connect as done once PassportShows finds the expected serial. The settings
 * tests reload ConnectionSettings.Default instead, to check what was stored.
 */
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Avalonia.Headless.XUnit;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using MeterSimulator;
using PrinoFen.Assets;
using PrinoFen.ViewModels.MainView;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings;
using Xunit;

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// The connection page as the app's container builds it, against the meter stand-in over
/// TCP, the app's TCP-server mode, and serial, optical and CSD links on a pty pair from socat.
/// </summary>
public class ConnectionJobTests
{
    private static ConnectionSettingsViewModel Connection => AppHost.Get<ConnectionSettingsViewModel>();

    private static MainViewModel Main => AppHost.Get<MainViewModel>();

    /// <summary>
    /// Checks every 20 ms for up to timeoutMs (8000 by default, about 400 checks). On timeout it
    /// returns without failing, so callers assert afterwards.
    /// </summary>
    private static async Task Until(Func<bool> condition, int timeoutMs = 8000)
    {
        for (var waited = 0; waited < timeoutMs && !condition(); waited += 20)
        {
            await Task.Delay(20);
        }
    }

    /// <summary>
    /// First throws if the list has no entry of that type, so a missing interface fails at once.
    /// </summary>
    private static void SelectInterface(InterfaceType type) => Connection.InterfaceSettings.SelectedInterface =
        Connection.InterfaceSettings.InterfaceTypes.First(i => i.InterfaceType == type);

    private static void SelectClient(UserType user, SecuritySuite suite = SecuritySuite.AesGcm128)
    {
        var passwords = Connection.PasswordSettings;
        // LoadDefaults runs before the choices, so a test does not inherit the secrets an earlier
        // test left on the shared page.
        passwords.LoadDefaults();
        passwords.SelectedClientType = passwords.ClientTypes.First(c => c.UserType == user);
        passwords.SelectedSecuritySuite = passwords.SecuritySuites.First(s => s.SecuritySuite == suite);
        Connection.OtherSettings.ResponseTimeout = 5000;
    }

    /// <summary>
    /// The passport page keeps what it read last; it is emptied so that only a fresh read counts.
    /// </summary>
    private static void ClearPassport() => AppHost.Get<PassportInformationViewModel>().Items = new();

    private static async Task<bool> PassportShows(string serial)
    {
        var passport = AppHost.Get<PassportInformationViewModel>();
        // Waits for the serial, then checks it again together with the shown page and the
        // connection flag, since Until does not fail on timeout.
        await Until(() => passport.Items.Any(i => i.SpodesObj == SpodesObject.MeterSerial && i.Value == serial));
        return Main.Content is PassportInformationViewModel && Main.IsConnected
            && passport.Items.Any(i => i.SpodesObj == SpodesObject.MeterSerial && i.Value == serial);
    }

    /// <summary>
    /// A pty pair from socat, the stand-in serving one end (with the CSD modem dialogue when asked).
    /// </summary>
    private sealed class PtyMeter : IDisposable
    {
        private readonly Process _socat;
        /// <summary>
        /// A new temporary folder for each instance holds the two pty links and is deleted with its
        /// contents in Dispose.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("prinofen-pty").FullName;

        public PtyMeter(bool modem)
        {
            var meterEnd = Path.Combine(_folder, "meter");
            AppEnd = Path.Combine(_folder, "app");
            // Two raw pseudo-terminals with echo off, linked as "meter" and "app" in the folder;
            // the app opens AppEnd.
            _socat = Process.Start("socat", $"pty,raw,echo=0,link={meterEnd} pty,raw,echo=0,link={AppEnd}");
            // Waits up to 100 × 20 ms, about 2 s, for socat to create both links; the meter is
            // started even if they are late.
            for (var i = 0; i < 100 && !(File.Exists(meterEnd) && File.Exists(AppEnd)); i++)
            {
                Thread.Sleep(20);
            }
            Meter = new Meter(new SimulatorOptions { Serial = meterEnd, Modem = modem });
            Meter.Start();
        }

        public Meter Meter { get; }

        public string AppEnd { get; }

        public void Dispose()
        {
            // The meter is stopped before socat is killed. WaitForExit makes the process end
            // before its folder is deleted.
            Meter.Stop();
            _socat.Kill();
            _socat.WaitForExit();
            Directory.Delete(_folder, true);
        }
    }

    private static async Task<PtyMeter> StartPtyMeter(bool modem = false)
    {
        await AppHost.StartAsync();
        ClearPassport();
        // The PtyMeter constructor blocks with Thread.Sleep while socat starts, so it runs on a
        // pool thread instead of the thread the test runs on.
        return await Task.Run(() => new PtyMeter(modem));
    }

    private static int FreePort()
    {
        // Port 0 lets the OS pick a free loopback port; stopping the listener frees it again, but
        // nothing holds it for the caller.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Looks for the port among the machine's active TCP listeners, which is how the server mode's
    /// listener is seen from outside.
    /// </summary>
    private static bool Listens(int port) =>
        IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == port);

    [AvaloniaFact]
    public async Task ConnectionSettings_AreReadBackAfterARestart()
    {
        await AppHost.StartAsync();
        SelectInterface(InterfaceType.Csd);
        Connection.InterfaceSettings.Csd.PhoneNumber = "+77010001122";
        SelectClient(UserType.ConfiguratorEncryptionAuth, SecuritySuite.KuznechikCtrCMAC);
        Connection.ServerAddressSettings.AddressSettings.PhysicalAddress = 17;
        Connection.OtherSettings.ResponseTimeout = 7000;

        // A restart: the stored file is read again and the page is built anew.
        ConnectionSettings.Default.Reload();
        // The new page reads its state from the reloaded settings, like the page built at
        // start-up.
        var reopened = new ConnectionSettingsViewModel();
        // Unregistered from the default messenger so this extra page does not react to messages
        // meant for the app's own page.
        StrongReferenceMessenger.Default.UnregisterAll(reopened);

        Assert.Equal(InterfaceType.Csd, reopened.InterfaceSettings.SelectedInterface.InterfaceType);
        Assert.Equal("+77010001122", reopened.InterfaceSettings.Csd.PhoneNumber);
        Assert.Equal(UserType.ConfiguratorEncryptionAuth, reopened.PasswordSettings.SelectedClientType.UserType);
        // Choosing the Kuznyechik suite is stored as UseKuznKey, with a 64-byte key.
        Assert.True(reopened.PasswordSettings.UseKuznKey);
        Assert.Equal(64, reopened.PasswordSettings.KuznKey.GetData()!.Length);
        Assert.Equal(17, reopened.ServerAddressSettings.AddressSettings.PhysicalAddress);
        Assert.Equal(7000, reopened.OtherSettings.ResponseTimeout);
        // The shared page's physical address goes back to 16, so the 17 set above does not carry
        // into later tests.
        Connection.ServerAddressSettings.AddressSettings.PhysicalAddress = 16;
    }

    /// <summary>
    /// The server address from an eight-digit serial that starts with a zero: digits 01 and 45 give
    /// the logical part, 23 and 67 the physical, each plus 0x10.
    /// </summary>
    [AvaloniaFact]
    public async Task SerialAddress_KeepsALeadingZero_AndConnects()
    {
        await AppHost.StartAsync();
        var address = Connection.ServerAddressSettings;
        address.SelectedAddressSource = address.AddressSources.First(s => s.AddressSource == AddressSourceType.Serial);
        address.SerialSettings.Serial = "01234567";
        try
        {
            // Worked: "01" gives 256 × 1 + 45 + 16 = 317 and "23" gives 256 × 23 + 67 + 16 = 5971.
            // 317 << 14 is 5193728, and since 5971 < 16384 the OR adds it, giving 5199699. Reading
            // "01" as 1 keeps the leading zero from shifting the digits.
            Assert.Equal(((256u + 45 + 0x10) << 14) | (256u * 23 + 67 + 0x10), address.GetServerAddress()!.Address);
            ClearPassport();
            var meter = await AppHost.ConnectTcpAsync();
            try
            {
                Assert.True(await PassportShows("012345678"));
            }
            finally
            {
                await AppHost.DisconnectAsync(meter);
            }
        }
        finally
        {
            // Restores the first address source on the shared page, even if an assertion failed.
            address.SelectedAddressSource = address.AddressSources[0];
        }
    }

    [AvaloniaFact]
    public async Task OpticalPort_ConnectsWithoutSecurity()
    {
        using var pty = await StartPtyMeter();
        SelectInterface(InterfaceType.Optoport);
        Connection.InterfaceSettings.Opto.SelectedPort = pty.AppEnd;
        SelectClient(UserType.Public);
        try
        {
            await Connection.ConnectWithInterfaceWait();

            // Without security only the clock is read; the serial stays N/A.
            Assert.True(await PassportShows("N/A"));
            // The description starts with the port path, then the 9600 speed.
            Assert.StartsWith(pty.AppEnd + " 9600", Main.ConnectionDescription);
        }
        finally
        {
            await Connection.Disconnect();
        }
    }

    [AvaloniaFact]
    public async Task Rs485_ConnectsWithTheReaderPassword()
    {
        using var pty = await StartPtyMeter();
        SelectInterface(InterfaceType.Rs);
        Connection.InterfaceSettings.Rs.SelectedPort = pty.AppEnd;
        Connection.InterfaceSettings.Rs.SelectedSpeed = 9600;
        SelectClient(UserType.Reader);
        try
        {
            await Connection.ConnectWithInterfaceWait();

            Assert.True(await PassportShows("012345678"));
        }
        finally
        {
            await Connection.Disconnect();
        }
    }

    [AvaloniaFact]
    public async Task TcpClient_ConnectsWithAes_RemembersAddresses_RefusesAnEmptyAddress()
    {
        await AppHost.StartAsync();
        // The AES suite is chosen before both connects, so the ciphered client uses AES-GCM-128.
        Connection.PasswordSettings.SelectedSecuritySuite = Connection.PasswordSettings.SecuritySuites
            .First(s => s.SecuritySuite == SecuritySuite.AesGcm128);
        var first = await AppHost.ConnectTcpAsync(UserType.ConfiguratorEncryptionAuth);
        await AppHost.DisconnectAsync(first);
        ClearPassport();
        // The second connect starts its own meter on another port, which gives two different
        // entries in the connection history.
        var second = await AppHost.ConnectTcpAsync(UserType.ConfiguratorEncryptionAuth);
        try
        {
            Assert.True(await PassportShows("012345678"));
            await Connection.Disconnect();

            var tcp = Connection.InterfaceSettings.TCP;
            // The history lists the most recent connection first.
            Assert.Equal([second.Port, first.Port], tcp.LastConnections.Take(2).Select(c => c.Port));
            // Selecting an older entry copies its port back into the TCP settings.
            tcp.SelectedInfo = tcp.LastConnections[1];
            Assert.Equal(first.Port, tcp.Port);

            // An empty address builds no link, so nothing is dialled.
            tcp.Ip = null;
            await Connection.ConnectWithInterfaceWait();
            Assert.False(Main.IsConnected);
            tcp.Ip = "127.0.0.1";
        }
        finally
        {
            await AppHost.DisconnectAsync(second);
            // The first meter was already disconnected above, so it is only stopped here.
            first.Stop();
        }
    }

    [AvaloniaFact]
    public async Task TcpServer_WaitsWithTheOverlay_CancelStopsIt_MeterDialsIn()
    {
        await AppHost.StartAsync();
        var port = FreePort();
        SelectInterface(InterfaceType.TCPServer);
        Connection.InterfaceSettings.TCPServer.Port = port;
        SelectClient(UserType.Configurator);

        // In server mode the call returns while the overlay shows and the app waits for a meter to
        // dial in.
        await Connection.ConnectWithInterfaceWait();
        Assert.True(Main.IsInterfaceOverlayVisible);
        await Until(() => Listens(port));
        // Cancelling hides the overlay at once; the listener closes shortly after, so it is polled
        // before the check.
        Main.StopInterfaceWait();
        Assert.False(Main.IsInterfaceOverlayVisible);
        await Until(() => !Listens(port));
        Assert.False(Listens(port));

        ClearPassport();
        // A second wait, this time answered by a meter that dials the port. It is created on a
        // pool thread because starting it blocks.
        await Connection.ConnectWithInterfaceWait();
        var meter = await Task.Run(() =>
        {
            var m = new Meter(new SimulatorOptions { Dial = $"127.0.0.1:{port}" });
            m.Start();
            return m;
        });
        try
        {
            Assert.True(await PassportShows("012345678"));
            // Once the meter has dialled in and the passport is read, the overlay is gone.
            Assert.False(Main.IsInterfaceOverlayVisible);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Csd_DialsTheModemAndConnectsWithKuznyechik()
    {
        using var pty = await StartPtyMeter(modem: true);
        SelectInterface(InterfaceType.Csd);
        var csd = Connection.InterfaceSettings.Csd;
        csd.SelectedPort = pty.AppEnd;
        csd.SelectedSpeed = 9600;
        csd.PhoneNumber = "+77010001122";
        // The CSD test uses the Kuznyechik suite with a ciphered client through the modem
        // dialogue.
        SelectClient(UserType.ConfiguratorEncryptionAuth, SecuritySuite.KuznechikCtrCMAC);
        try
        {
            await Connection.ConnectWithInterfaceWait();

            Assert.True(await PassportShows("012345678"));
            Assert.StartsWith("CSD +77010001122", Main.ConnectionDescription);
        }
        finally
        {
            await Connection.Disconnect();
        }
    }

    [AvaloniaFact]
    public async Task Disconnect_ClearsTheConnectionState()
    {
        await AppHost.StartAsync();
        ClearPassport();
        var meter = await AppHost.ConnectTcpAsync();
        try
        {
            Assert.True(await PassportShows("012345678"));

            // The status bar's button, as the user presses it.
            Main.Disconnect();
            // Main.Disconnect is not awaited, so the test polls for the DisconnectionFinish
            // status.
            await Until(() => Main.Status == StringResources.DisconnectionFinish);

            Assert.False(Main.IsConnected);
            Assert.Equal(string.Empty, Main.ConnectionDescription);
            Assert.Equal(StringResources.DisconnectionFinish, Main.Status);
        }
        finally
        {
            // The app side is already disconnected, so only the meter is stopped.
            meter.Stop();
        }
    }

    [AvaloniaFact]
    public async Task TestConnection_PassesOnTheMetersLinkAndFailsWithoutOne_WrongPasswordRefused()
    {
        await AppHost.StartAsync();
        // The meter is started directly, not through AppHost, so the page's own TCP settings are
        // what reach it.
        var meter = await Task.Run(() =>
        {
            var m = new Meter(new SimulatorOptions { Port = 0 });
            m.Start();
            return m;
        });
        try
        {
            SelectInterface(InterfaceType.TCP);
            Connection.InterfaceSettings.TCP.Ip = "127.0.0.1";
            Connection.InterfaceSettings.TCP.Port = meter.Port;
            SelectClient(UserType.Reader);

            await Connection.TestConnection();
            Assert.Equal(StringResources.TestConnectionOk, Main.Status);

            // The test stops at the link layer, so only a link nobody answers fails it.
            Connection.InterfaceSettings.TCP.Port = FreePort();
            // FreePort returns a port nothing listens on, so the test link fails.
            await Connection.TestConnection();
            Assert.Equal(StringResources.TestConnectionFail, Main.Status);

            // A wrong password fails the connect with the app's message and stays on the page.
            Connection.InterfaceSettings.TCP.Port = meter.Port;
            Connection.PasswordSettings.ReaderPassword.SetValue("87654321");
            // The shown page is kept so the test can assert that a failed connect does not
            // navigate away.
            var page = Main.Content;
            await Connection.ConnectWithInterfaceWait();
            Assert.Equal(StringResources.ConnectionError, Main.Status);
            Assert.False(Main.IsConnected);
            Assert.Same(page, Main.Content);
        }
        finally
        {
            meter.Stop();
        }
    }

    [AvaloniaFact]
    public async Task Ping_AnswersForTheTcpAddress()
    {
        var meter = await AppHost.ConnectTcpAsync();
        try
        {
            // ConnectTcpAsync leaves the meter's address in the TCP settings; after the
            // disconnect, the ping targets that address.
            await Connection.Disconnect();

            await Connection.PingConnection();

            Assert.Equal(StringResources.PingOK, Main.Status);
        }
        finally
        {
            meter.Stop();
        }
    }

    [AvaloniaFact]
    public async Task ResetSettings_RestoresTheDefaultsAndStoresThem()
    {
        await AppHost.StartAsync();
        SelectInterface(InterfaceType.TCP);
        SelectClient(UserType.Configurator);
        Connection.OtherSettings.ResponseTimeout = 7000;
        Connection.ServerAddressSettings.AddressSettings.LogicalAddress = 5;

        Connection.ResetSettings();

        Assert.Equal(InterfaceType.Optoport, Connection.InterfaceSettings.SelectedInterface.InterfaceType);
        Assert.Equal(UserType.Public, Connection.PasswordSettings.SelectedClientType.UserType);
        Assert.Equal(string.Empty, Connection.PasswordSettings.ConfiguratorPassword.Model.Text);
        Assert.Equal(25000, Connection.OtherSettings.ResponseTimeout);
        Assert.Equal(1, Connection.ServerAddressSettings.AddressSettings.LogicalAddress);
        // Reloading the stored settings shows that ResetSettings saved the defaults, not just set
        // them on the page.
        ConnectionSettings.Default.Reload();
        Assert.Equal(1, ConnectionSettings.Default.AddressSettings.LogicalAddress);
        Assert.Equal(InterfaceType.Optoport, ConnectionSettings.Default.InterfaceSettings.InterfaceType);
    }

    [AvaloniaFact]
    public async Task Passport_WithoutSecurity_ReadsOnlyTheClock()
    {
        await AppHost.StartAsync();
        ClearPassport();
        // A Public client connects without security.
        var meter = await AppHost.ConnectTcpAsync(UserType.Public);
        try
        {
            var passport = AppHost.Get<PassportInformationViewModel>();
            Assert.True(await PassportShows("N/A"));

            Assert.NotEqual("N/A", passport.Items.Single(i => i.SpodesObj == SpodesObject.Clock).Value);
            // Every passport item except the clock stays N/A.
            Assert.All(passport.Items.Where(i => i.SpodesObj != SpodesObject.Clock), i => Assert.Equal("N/A", i.Value));
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }
}
