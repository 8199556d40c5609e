namespace PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;

/// <summary>
/// The client the app logs on as. The suffix of the configurator variants names the protection of
/// the ciphered association.
/// </summary>
public enum UserType
{
    Public,
    Reader,
    Configurator,
    ConfiguratorAuth,
    ConfiguratorEncryption,
    ConfiguratorEncryptionAuth
}
