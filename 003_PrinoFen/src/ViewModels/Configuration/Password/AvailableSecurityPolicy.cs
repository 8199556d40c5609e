namespace PrinoFen.ViewModels.Configuration.Password;

/// <summary>
/// The security policies offered to the user. The numbering is not the DLMS one: the view model
/// translates each choice into DLMS policy flags.
/// </summary>
public enum AvailableSecurityPolicy
{
    None,
    Encryption,
    Auth,
    EncryptionAndAuth
}
