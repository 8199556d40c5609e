/*
 * Builds a DlmsManager by hand from DlmsTcp, HdlcDataLinkProtocol, a DlmsSession and a new
 * DriverManager, then connects it to a simulated meter. The theory runs once for each row in
 * Mechanisms. For GOST and GOST_STB, CreateManager adds a DlmsCiphering built from the meter's own
 * configured keys, so both ends share them. Both tests first await the static driver load. The
 * theory then checks the detected driver and reads the logical device name, while
 * WrongPassword_IsRefused expects TryToConnect to fail.
 */
using System.Text;
using Dlms.Client;
using Dlms.Client.Common.Enums;
using Dlms.Client.Common.Security;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.LinkInterface;
using Dlms.DriverSystem;
using Dlms.InteractionLevel;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using MeterSimulator;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// Connects 002's DlmsManager, built as 003's MeterManager.InitManager builds it, to the meter
/// stand-in over TCP: association, HLS where the mechanism asks for it, the logical device name and
/// the NME driver.
/// </summary>
[Collection("DriverManager")]
public class ConnectTests : IDisposable
{
    /// <summary>
    /// DriverManager's state is static, so the driver folder (copied to the output by the stand-in
    /// project) is loaded once for the class.
    /// </summary>
    private static readonly Task DriversLoaded = DriverManager.Init(Path.Combine(AppContext.BaseDirectory, "Drivers"));

    /// <summary>
    /// xUnit creates a new class instance for each test case, so every case gets its own meter,
    /// started here and stopped in Dispose.
    /// </summary>
    private readonly Meter _meter;

    public ConnectTests()
    {
        // The link below uses _meter.Port rather than a fixed number, so cases do not depend on
        // one known port.
        _meter = new Meter(new SimulatorOptions { Port = 0 });
        _meter.Start();
    }

    public void Dispose() => _meter.Stop();

    private DlmsManager CreateManager(SecurityMechanism mechanism, string password)
    {
        var options = _meter.Options;
        // GOST uses the meter's AES key pair with the RSAAES suite. GOST_STB splits the meter's
        // KuznKey into its first 32 bytes and the rest. Every other mechanism gets no ciphering.
        DlmsCiphering? cipher = mechanism switch
        {
            SecurityMechanism.GOST => new DlmsCiphering(1, Encoding.ASCII.GetBytes("IPUETOOL"), options.AesKey, options.AesAuthKey,
                SecurityType.AuthenticationEncryption, SecuritySuite.RSAAES, new AesChippering()),
            SecurityMechanism.GOST_STB => new DlmsCiphering(0, Encoding.ASCII.GetBytes("IPUETOOL"), options.KuznKey.Take(32).ToArray(),
                options.KuznKey.Skip(32).ToArray(), SecurityType.AuthenticationEncryption, SecuritySuite.GK_GMAC, new KuznChippering()),
            _ => null,
        };
        var source = new HdlcAddress(0x30, 1);
        var target = new HdlcAddress(144, 2);
        // The session constructor is chosen by whether a cipher was built; None, Low and High use
        // the one without it.
        var session = cipher != null
            ? new DlmsSession(mechanism, password, cipher, source, target)
            : new DlmsSession(mechanism, password, source, target);
        var link = new DlmsTcp("127.0.0.1", _meter.Port) { Timeout = 5000 };
        return new DlmsManager(new DlmsClient(NullLogger.Instance, link, new HdlcDataLinkProtocol(), session,
            new CancellationTokenSource()), new DriverManager());
    }

    /// <summary>
    /// Password lengths by mechanism: empty for None, eight characters for Low and sixteen for the
    /// rest.
    /// </summary>
    public static TheoryData<SecurityMechanism, string> Mechanisms => new()
    {
        { SecurityMechanism.None, "" },
        { SecurityMechanism.Low, "12345678" },
        { SecurityMechanism.High, "1234567812345678" },
        { SecurityMechanism.GOST, "1234567812345678" },
        { SecurityMechanism.GOST_STB, "1234567812345678" },
    };

    [Theory]
    [MemberData(nameof(Mechanisms))]
    public async Task Connects_ReadsLogicalDeviceName_LoadsNmeDriver(SecurityMechanism mechanism, string password)
    {
        // Every case awaits the same static task, so the driver folder is loaded only once,
        // however many cases run.
        await DriversLoaded;
        var manager = CreateManager(mechanism, password);

        Assert.True(await manager.TryToConnect());

        Assert.Equal("NME", manager.CurrentDriver.Manufacturer);
        var ldn = manager.Objects.GetObject<LDN>(SpodesObject.LogicalDeviceName);
        // UpdateValue reads the object over this manager's link; true means the read succeeded.
        Assert.True(await ldn.UpdateValue(manager));
        Assert.StartsWith("NME", ldn.Value.Value);
        await manager.Disconnect();
    }

    [Fact]
    public async Task WrongPassword_IsRefused()
    {
        await DriversLoaded;
        // A Low password that differs from the one in Mechanisms, so the association is refused.
        var manager = CreateManager(SecurityMechanism.Low, "87654321");

        Assert.False(await manager.TryToConnect());
    }
}
