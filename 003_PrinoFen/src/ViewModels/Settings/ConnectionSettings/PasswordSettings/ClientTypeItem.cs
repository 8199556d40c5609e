/*
 * Pairs a user type with its display name for the list of client types.
 */
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;

public record ClientTypeItem(UserType UserType, string Name)
{
    /// <summary>
    /// Fills the name through GetName, so an item built from a type alone carries that type's
    /// resource text.
    /// </summary>
    public ClientTypeItem(UserType userType) : this(userType, GetName(userType)) { }

    /// <summary>
    /// Any user type without a case here gets an empty name instead of an error.
    /// </summary>
    public static string GetName(UserType userType)
        => userType switch
        {
            UserType.Public => StringResources.UserTypePublic,
            UserType.Reader => StringResources.UserTypeReader,
            UserType.Configurator => StringResources.UserTypeConfigurator,
            UserType.ConfiguratorAuth => StringResources.UserTypeConfiguratorAuth,
            UserType.ConfiguratorEncryption => StringResources.UserTypeConfiguratorEncryption,
            UserType.ConfiguratorEncryptionAuth => StringResources.UserTypeConfiguratorEncryptionAuth,
            _ => string.Empty,
        };
}
