/*
 * Turns a bound UserType into a bool for showing or hiding parts of the page, matched against a
 * UserType parameter.
 */
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;

public class UserTypeToVisibilityConverter : IValueConverter
{
    /// <summary>
    /// True when the bound user type is the parameter; the parameter Configurator also matches
    /// the ciphered configurator variants.
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is UserType userType && parameter is UserType parameterType && targetType.IsAssignableTo(typeof(bool)))
        {
            if (parameterType == UserType.Configurator)
                return userType is UserType.Configurator or UserType.ConfiguratorAuth
                    or UserType.ConfiguratorEncryption or UserType.ConfiguratorEncryptionAuth;
            return userType == parameterType;
        }

        // A null value, a parameter that is not a UserType, or a target that is not bool gives a
        // binding error instead of an exception.
        return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
    }

    /// <summary>
    /// One-way only; a binding that writes back gets NotSupportedException.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
