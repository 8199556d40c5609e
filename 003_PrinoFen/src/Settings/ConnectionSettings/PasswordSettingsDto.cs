using Dlms.Client.Common.Enums;
using PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;

namespace PrinoFen.Settings.ConnectionSettings;

/// <summary>
/// Client type, passwords and keys; the keys are kept as entered (hex, or ASCII when the IsAscii
/// flag is set).
/// </summary>
public class PasswordSettingsDto
{
    public UserType? UserType { get; set; }

    public SecuritySuite? SecuritySuite { get; set; }

    public string? ReaderPassword { get; set; }

    public string? ConfiguratorPassword { get; set; }

    public string? UnicastEncryptionKey { get; set; }

    public bool UnicastEncryptionKeyIsAscii { get; set; }

    public string? AuthenticationKey { get; set; }

    public bool AuthenticationKeyIsAscii { get; set; }

    public string? KuznKey { get; set; }

    public bool KuznKeyIsAscii { get; set; }
}
