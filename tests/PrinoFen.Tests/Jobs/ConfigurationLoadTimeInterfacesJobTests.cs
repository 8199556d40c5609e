using Avalonia.Headless.XUnit;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using MeterSimulator;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Configuration.Interfaces;
using PrinoFen.ViewModels.Configuration.Time;
using PrinoFen.ViewModels.LoadControl;
using PrinoFen.ViewModels.MainView;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using Xunit;

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// Load control (disconnector mode, relay, limiters, automatic switch-on count), time
/// (clock and zone, soft shift, summer time, SNTP settings and sync) and interfaces (optical port,
/// RS-485, GSM and its reset, Ethernet, protocol manager). Each value is written through the page
/// and read back after a reconnect to the same stand-in.
/// </summary>
public class ConfigurationLoadTimeInterfacesJobTests
{
    /// <summary>
    /// These properties ask AppHost's container on each access, so a test and the page share
    /// whatever instance the container hands out.
    /// </summary>
    private static MainViewModel Main => AppHost.Get<MainViewModel>();
    private static LoadControlViewModel Load => AppHost.Get<LoadControlViewModel>();
    private static TimeConfigurationViewModel Time => AppHost.Get<TimeConfigurationViewModel>();
    private static InterfacesViewModel Interfaces => AppHost.Get<InterfacesViewModel>();

    /// <summary>
    /// Polls every 25 ms, up to 200 times (about 5 s), and stops early once the condition holds.
    /// The final assert makes a timeout fail the test instead of letting it go on with stale
    /// values.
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
    /// After a connect the passport page reads the meter; a user waits for it (the page buttons are
    /// disabled meanwhile).
    /// </summary>
    private static Task Ready() => Until(() => Main.Status == StringResources.ReadFinish && Load.IsMeterActionAvailable);

    /// <summary>
    /// AppHost.ConnectTcpAsync only waits for passport items. Ready also waits for the
    /// read-finished status and for the load page to allow meter actions, because commands sent
    /// earlier would meet a busy link.
    /// </summary>
    private static async Task<Meter> ConnectAsync()
    {
        var meter = await AppHost.ConnectTcpAsync();
        await Ready();
        return meter;
    }

    private static async Task Reconnect()
    {
        var connection = AppHost.Get<ConnectionSettingsViewModel>();
        await connection.Disconnect();
        await connection.Connect();
        await Ready();
    }

    /// <summary>
    /// What the radio buttons of the mode table do: the clicked row selected, the others not.
    /// </summary>
    private static void SelectMode(ControlModeModel models, ControlMode mode)
    {
        // For example, SelectMode(models, ControlMode.Mode4) leaves the Mode4 row as the only one
        // with IsSelected true.
        foreach (var row in models.Modes)
        {
            row.IsSelected = row.Mode == mode;
        }
    }

    [AvaloniaFact]
    public async Task DisconnectorMode_WrittenAndReadBackAfterReconnect()
    {
        var meter = await ConnectAsync();
        try
        {
            var disconnect = Load.DisconnectObject;
            await disconnect.Update();
            Assert.Equal(ControlMode.Mode3, disconnect.ControlModels.Value.Value);
            Assert.Equal(new[] { 0, 3, 4, 6 }, disconnect.ControlModels.Modes.Where(m => m.IsSupported).Select(m => (int)m.Mode));
            // Mode 6 is mode 3 with local reconnection (h).
            var options = disconnect.ControlModels.Modes.ToDictionary(m => m.Mode, m => m.Options);
            Assert.Equal(options[ControlMode.Mode3] | ControlModeOptions.H, options[ControlMode.Mode6]);

            SelectMode(disconnect.ControlModels, ControlMode.Mode4);
            await disconnect.Write();
            // The status is checked because Write returns nothing here; the status text is the
            // only sign that the write completed.
            Assert.Equal(StringResources.WriteFinish, Main.Status);

            await Reconnect();
            // The selection is moved away from Mode4 before Update, so Mode4 can only come back
            // from the meter.
            SelectMode(disconnect.ControlModels, ControlMode.None);
            await disconnect.Update();
            Assert.Equal(ControlMode.Mode4, disconnect.ControlModels.Value.Value);
            // The update has to leave exactly one row selected, as the radio buttons do.
            Assert.Single(disconnect.ControlModels.Modes, m => m.IsSelected);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task RemoteDisconnectAndConnect_SwitchTheRelay()
    {
        var meter = await ConnectAsync();
        try
        {
            var disconnect = Load.DisconnectObject;
            await disconnect.Update();
            Assert.Equal(StringResources.ControlStateConnected, disconnect.ControlState.StringValue);

            await disconnect.Disconnect();
            await disconnect.Update();
            Assert.Equal(StringResources.ControlStateDisconnected, disconnect.ControlState.StringValue);

            // Mode 3 (the meter's) reconnects remotely at once.
            await disconnect.Connect();
            await disconnect.Update();
            Assert.Equal(StringResources.ControlStateConnected, disconnect.ControlState.StringValue);

            await disconnect.Disconnect();
            // The relay is left disconnected across the reconnect, to show that its state is held
            // by the meter and not by the session.
            await Reconnect();
            await disconnect.Update();
            Assert.Equal(StringResources.ControlStateDisconnected, disconnect.ControlState.StringValue);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Limiters_ThresholdAndDurationWrittenAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var limiters = Load.LimitersObject;
            // The row is looked up on every call because Models is cleared and refilled by each
            // read, which would leave an earlier reference pointing at a discarded model.
            LimiterObjectModel Amperage() => limiters.Models.First(m => m.SpodesObject == SpodesObject.AmperageLimiter);

            limiters.Models.Clear();
            // Read is not awaited; the wait below ends once all 10 limiter rows have arrived.
            limiters.Read();
            await Until(() => limiters.Models.Count == 10);
            Assert.Equal(60, Amperage().ThresholdActiveWithScaler.DoubleValue);
            Assert.Equal(10u, Amperage().MinOverThresholdDuration.Value);

            Amperage().ThresholdActiveWithScaler.DoubleValue = 70;
            Amperage().MinOverThresholdDuration.Value = 15;
            Assert.True(await limiters.Write());

            await Reconnect();
            limiters.Models.Clear();
            limiters.Read();
            await Until(() => limiters.Models.Count == 10);
            Assert.Equal(70, Amperage().ThresholdActiveWithScaler.DoubleValue);
            Assert.Equal(15u, Amperage().MinOverThresholdDuration.Value);
            // The write must also leave the limiter active.
            Assert.True(Amperage().IsActive.Value);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task AutomaticSwitchOnCount_WrittenAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var other = Load.LoadControlOtherSettingsObject;
            await other.Update();
            Assert.Equal(2u, other.AutomaticSwitchOnCount);

            other.AutomaticSwitchOnCount = 5;
            await other.Write();

            await Reconnect();
            other.AutomaticSwitchOnCount = 0;
            await other.Update();
            Assert.Equal(5u, other.AutomaticSwitchOnCount);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task ClockAndTimeZone_WrittenTogetherAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var clock = Time.ClockSetup;
            await clock.Read();
            // The meter keeps UTC+3 as -180; the page shows minutes east of UTC.
            Assert.True(clock.TimeZoneUsed);
            Assert.Equal(180, clock.TimeZoneIntValue);

            var given = DateTime.Today.AddDays(-3).AddHours(10).AddMinutes(20);
            clock.SelectedMode = clock.Modes.First(m => m.Mode == SetClockModes.TimeAndTimezone);
            // Following the convention in the comment above, 300 minutes east of UTC is UTC+5.
            clock.TimeZoneIntValue = 300;
            // The page takes the date and the time of day separately; both come from the same
            // value, which is three days ago at 10:20.
            clock.TimePickerModel.SelectedDate = new DateTimeOffset(given);
            clock.TimePickerModel.SelectedTime = given.TimeOfDay;
            Assert.True(await clock.Write());

            await Reconnect();
            clock.TimeZoneIntValue = 0;
            await clock.Read();
            Assert.Equal(300, clock.TimeZoneIntValue);
            // The meter clock runs on from the written time during the reconnect, so the read-back
            // may be up to 30 s later than the time that was given.
            Assert.InRange((clock.MeterTime - given).TotalSeconds, 0, 30);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task SoftShift_MovesTheMeterClockByTheGivenSeconds()
    {
        var meter = await ConnectAsync();
        try
        {
            var clock = Time.ClockSetup;
            await clock.Read();
            // This is the meter clock's offset from the PC clock before the shift.
            var before = clock.MeterTime - DateTime.Now;

            clock.OffsetValue = -120;
            Assert.True(await clock.SoftShift());

            await Reconnect();
            await clock.Read();
            var after = clock.MeterTime - DateTime.Now;
            // A shift of -120 moves the meter back two minutes, so before minus after should be
            // near 120 s. For example, +1 s before and -119 s after give 120. The window of 117 to
            // 123 s allows for time spent on the link.
            Assert.InRange((before - after).TotalSeconds, 117, 123);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task SummerTime_WrittenAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var other = Time.OtherClockSetings;
            await other.Read();
            Assert.False(other.IsSummerTimeEnabled);

            other.IsSummerTimeEnabled = true;
            Assert.True(await other.Write());

            await Reconnect();
            other.IsSummerTimeEnabled = false;
            await other.Read();
            Assert.True(other.IsSummerTimeEnabled);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task SntpSettings_WrittenAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var sntp = Time.SntpSetings;
            await sntp.Read();
            Assert.Equal(("pool.ntp.org", (ushort)123, (byte)3, new TimeSpan(3, 0, 0)),
                (sntp.ServerAddress, sntp.Port, sntp.Attempts, sntp.SynchronizationTime));

            // Activated is turned off as part of this write and is checked on the read-back as
            // well.
            sntp.Activated = false;
            sntp.ServerAddress = "time.example.net";
            sntp.Port = 1123;
            sntp.Attempts = 5;
            sntp.SynchronizationTime = new TimeSpan(4, 30, 0);
            Assert.True(await sntp.Write());

            await Reconnect();
            // The address is cleared so that the read-back cannot pass on the value written above.
            sntp.ServerAddress = string.Empty;
            await sntp.Read();
            Assert.Equal((false, "time.example.net", (ushort)1123, (byte)5, new TimeSpan(4, 30, 0)),
                (sntp.Activated, sntp.ServerAddress, sntp.Port, sntp.Attempts, sntp.SynchronizationTime));
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task SntpSync_BringsTheMeterClockToTheServerTime()
    {
        var meter = await ConnectAsync();
        try
        {
            var clock = Time.ClockSetup;
            var ahead = DateTime.Now.AddHours(2);
            // The Time mode writes the clock without the zone.
            clock.SelectedMode = clock.Modes.First(m => m.Mode == SetClockModes.Time);
            clock.TimePickerModel.SelectedDate = new DateTimeOffset(ahead);
            // The time is built from whole hours, minutes and seconds, so it drops fractions of a
            // second.
            clock.TimePickerModel.SelectedTime = new TimeSpan(ahead.Hour, ahead.Minute, ahead.Second);
            Assert.True(await clock.Write());
            await clock.Read();
            // Before the sync, the meter runs two hours ahead, within plus or minus one minute.
            Assert.InRange((clock.MeterTime - DateTime.Now).TotalMinutes, 119, 121);

            Assert.True(await Time.SntpSetings.Sync());
            Assert.Equal(StringResources.TimeSyncOK, Main.Status);

            await Reconnect();
            await clock.Read();
            // After the sync the test expects the meter clock to be within 5 s of the PC clock,
            // which undoes the two-hour lead.
            Assert.InRange((clock.MeterTime - DateTime.Now).TotalSeconds, -5, 5);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task OpticalPort_TimeoutsWrittenAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var opto = Interfaces.OptoportSettings;
            opto.Read();
            await Until(() => opto.InactivityTimeout.Value == 120);
            Assert.Equal((ushort)25, opto.InterCharachterTimeout.Value);

            opto.InterCharachterTimeout.Value = 30;
            opto.InactivityTimeout.Value = 90;
            Assert.True(await opto.Write());

            await Reconnect();
            // The value is reset to 0 so the poll below can only end on a value read from the
            // meter.
            opto.InactivityTimeout.Value = 0;
            opto.Read();
            await Until(() => opto.InactivityTimeout.Value == 90);
            Assert.Equal((ushort)30, opto.InterCharachterTimeout.Value);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task BothRs485Ports_WrittenAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var rs = Interfaces.RsSettings;
            await rs.Read();
            Assert.Equal((BaudRate.Baudrate9600, (ushort)16), (rs.FirstRs.BaudRate.Value, rs.FirstRs.DeviceAddress.Value));
            Assert.Equal((BaudRate.Baudrate9600, (ushort)17), (rs.SecondRs.BaudRate.Value, rs.SecondRs.DeviceAddress.Value));

            // The baud rate is changed through the selected list entry, as the page's list does,
            // and not by setting Value.
            rs.FirstRs.BaudRate.SelectedBaudRate = rs.FirstRs.BaudRate.BaudRates.First(b => b.BaudRate == BaudRate.Baudrate19200);
            rs.SecondRs.DeviceAddress.Value = 18;
            rs.SecondRs.Delay.Value = 300;
            Assert.True(await rs.Write());

            await Reconnect();
            await rs.Read();
            // Fields that were not changed keep their meter values: the first port keeps its delay
            // of 200, and the second port keeps 9600 baud.
            Assert.Equal((BaudRate.Baudrate19200, (ushort)16, (ushort)200),
                (rs.FirstRs.BaudRate.Value, rs.FirstRs.DeviceAddress.Value, rs.FirstRs.Delay.Value));
            Assert.Equal((BaudRate.Baudrate9600, (ushort)18, (ushort)300),
                (rs.SecondRs.BaudRate.Value, rs.SecondRs.DeviceAddress.Value, rs.SecondRs.Delay.Value));
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Gsm_ApnSmsCentreAndPortWrittenAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var gsm = Interfaces.GsmSettings;
            gsm.Read();
            await Until(() => gsm.APN.Value == "internet");
            Assert.Equal(("user", "+79001234567", "356938035643809"), (gsm.APNLogin.Value, gsm.SmsCenter.Value, gsm.IMEI.Value));

            gsm.APN.Value = "internet.mts";
            gsm.APNLogin.Value = "mts";
            gsm.SmsCenter.Value = "+79990000001";
            gsm.ServerModePort.Value = 5000;
            Assert.True(await gsm.Write());

            await Reconnect();
            // APN is set to null so the poll ends only when the read has refilled it.
            gsm.APN.Value = null;
            gsm.Read();
            await Until(() => gsm.APN.Value != null);
            // The password "pass" was not written by this test, so it shows that fields left alone
            // keep their meter values.
            Assert.Equal(("internet.mts", "mts", "pass", "+79990000001", (ushort)5000),
                (gsm.APN.Value, gsm.APNLogin.Value, gsm.APNPassword.Value, gsm.SmsCenter.Value, gsm.ServerModePort.Value));
            Assert.Equal("internet2", gsm.APNSecondSim.Value);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task GsmReset_ReportsTheModemReset()
    {
        var meter = await ConnectAsync();
        try
        {
            // Reset is not awaited; the test waits for the status that reports the reset.
            Interfaces.GsmSettings.Reset();
            await Until(() => Main.Status == StringResources.ResetFinish);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task Ethernet_AddressAndBothSocketsWrittenAndReadBack()
    {
        var meter = await ConnectAsync();
        try
        {
            var eth = Interfaces.EthernetSettings;
            await eth.Read();
            Assert.Equal(("192.168.1.100", "00:12:34:56:78:AB", (ushort)4059), (eth.IpAddress.Value, eth.MacAddress.Value, eth.TcpPort.Value));

            eth.IpAddress.Value = "192.168.1.150";
            eth.Socket1.IpAdressOfRemoteServer.Value = "10.1.2.3";
            eth.Socket1.PortOfRemoteServer.Value = 4060;
            eth.Socket1.TcpInactivityTimeoutOfRemote.Value = 120;
            eth.Socket2.IpAdressOfRemoteServer.Value = "10.1.2.4";
            eth.Socket2.PortOfRemoteServer.Value = 4061;
            eth.Socket2.TcpInactivityTimeoutOfRemote.Value = 60;
            Assert.True(await eth.Write());

            await Reconnect();
            await eth.Read();
            // Only the IP was changed in the address settings; both sockets are checked field by
            // field below.
            Assert.Equal("192.168.1.150", eth.IpAddress.Value);
            Assert.Equal(("10.1.2.3", (ushort)4060, 120), (eth.Socket1.IpAdressOfRemoteServer.Value, eth.Socket1.PortOfRemoteServer.Value, eth.Socket1.TcpInactivityTimeoutOfRemote.Value));
            Assert.Equal(("10.1.2.4", (ushort)4061, 60), (eth.Socket2.IpAdressOfRemoteServer.Value, eth.Socket2.PortOfRemoteServer.Value, eth.Socket2.TcpInactivityTimeoutOfRemote.Value));
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task ProtocolManager_RefusesTooManySetAndWritesAValidTable()
    {
        var meter = await ConnectAsync();
        try
        {
            var manager = Interfaces.ProtocolManagerSettings;
            ProtocolModel Row(ProtocolManagerInterface link) => manager.Models.First(m => m.ProtocolInterface == link);

            manager.Read();
            // The poll waits for all six rows and for the GSM row to show SET, since rows can
            // arrive before the read has filled them.
            await Until(() => manager.Models.Count == 6 && Row(ProtocolManagerInterface.Gsm).Protocol == ProtocolManagerProtocol.SET);
            // The meter's table has SET on four interfaces, two more than allowed: nothing is written.
            Assert.False(await manager.Write());
            Assert.Equal(StringResources.SetMaxCountError, Main.Status);

            // These changes turn off the additional protocols on RS2 and GSM and move the optical
            // port to IEC, which lowers the SET count to what the meter accepts.
            Row(ProtocolManagerInterface.RS2).AdditionalProtocol = StringResources.ProtocolManagerProtocolOff;
            Row(ProtocolManagerInterface.Gsm).AdditionalProtocol = StringResources.ProtocolManagerProtocolOff;
            Row(ProtocolManagerInterface.Opto).AdditionalProtocol = StringResources.ProtocolManagerProtocolIEC;
            Assert.True(await manager.Write());

            await Reconnect();
            // Models is replaced with a new set from GetModels, so the read-back cannot reuse the
            // rows that were just written.
            manager.Models = ProtocolModel.GetModels();
            manager.Read();
            await Until(() => manager.Models.Any(m => m.Protocol != ProtocolManagerProtocol.Off));
            // In model order, the read-back table holds two interfaces on SET, two fewer than the
            // four that were refused above.
            Assert.Equal(
                new[] { ProtocolManagerProtocol.IEC, ProtocolManagerProtocol.SET, ProtocolManagerProtocol.Off,
                        ProtocolManagerProtocol.Off, ProtocolManagerProtocol.SET, ProtocolManagerProtocol.Off },
                manager.Models.Select(m => m.Protocol));
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }
}
