/*
 * Saves interface, TCP connection and password settings through three managers, each keyed by its
 * section name. It then reloads the stored settings and reads each section back through new
 * manager instances, so a value can only pass if it went through the user config file and was not
 * simply kept by the manager that saved it.
 */
using PrinoFen.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;
using Xunit;
using StoredConnectionSettings = PrinoFen.Assets.ConnectionSettings;

namespace PrinoFen.Tests.App;

/// <summary>
/// The app's settings are process-wide; tests that touch them share this collection so they do not run at once.
/// </summary>
[Collection("Settings")]
public class SettingsTests
{
    [Fact]
    public void ConnectionSettingsSavedByManagersSurviveARestart()
    {
        // A fixed timestamp, so the loaded connection can be compared for exact equality with the
        // saved one.
        var used = new DateTime(2024, 5, 1, 12, 30, 0);
        new DefaultConnectionSettingsManager<InterfaceSettingsDto>("InterfaceSettings")
            .Save(new() { InterfaceType = InterfaceType.TCP });
        new DefaultConnectionSettingsManager<TcpConnectionsDto>("TcpConnections")
            .Save(new() { Connections = [new() { IP = "10.0.0.7", Port = 4059, Timestamp = used }] });
        new DefaultConnectionSettingsManager<PasswordSettingsDto>("PasswordSettings")
            .Save(new() { UserType = UserType.ConfiguratorEncryptionAuth, ConfiguratorPassword = "1234567812345678", KuznKey = "00FF", KuznKeyIsAscii = true });

        // Drops what is held in memory, so the managers below read the user config file.
        StoredConnectionSettings.Default.Reload();

        Assert.Equal(InterfaceType.TCP,
            new DefaultConnectionSettingsManager<InterfaceSettingsDto>("InterfaceSettings").Load()?.InterfaceType);
        // A null load becomes an empty list here, so Assert.Single fails on a missing section as
        // well as on a count other than one.
        var connection = Assert.Single(
            new DefaultConnectionSettingsManager<TcpConnectionsDto>("TcpConnections").Load()?.Connections ?? []);
        // The three connection fields are compared as one tuple, so a mismatch reports all three.
        Assert.Equal(("10.0.0.7", 4059, used), (connection.IP, connection.Port, connection.Timestamp));
        var passwords = new DefaultConnectionSettingsManager<PasswordSettingsDto>("PasswordSettings").Load();
        // The null-conditional reads turn a null load into a tuple of nulls, so a missing section
        // fails the comparison instead of throwing.
        Assert.Equal((UserType.ConfiguratorEncryptionAuth, "1234567812345678", "00FF", true),
            (passwords?.UserType, passwords?.ConfiguratorPassword, passwords?.KuznKey, passwords?.KuznKeyIsAscii));
    }
}
