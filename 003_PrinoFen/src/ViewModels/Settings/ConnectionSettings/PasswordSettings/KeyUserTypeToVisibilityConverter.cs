/*
 * Converts a UserType binding value into a bool, taking a GlobalKeyType as the converter
 * parameter. For both Authentication and Encryption, the result is true only for the three
 * configurator user types, and any other key type gives false. A value, parameter or target type
 * that does not fit produces a binding error instead. Conversion runs one way only.
 */
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings
{
    public class KeyUserTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is UserType userType)
                if (parameter is GlobalKeyType globalKeyType)
                    if (targetType.IsAssignableTo(typeof(bool)))
                    {
                        if (globalKeyType == GlobalKeyType.Authentication)
                            return userType == UserType.ConfiguratorEncryption || userType == UserType.ConfiguratorAuth || userType == UserType.ConfiguratorEncryptionAuth;
                        if (globalKeyType == GlobalKeyType.Encryption)
                            return userType == UserType.ConfiguratorEncryption || userType == UserType.ConfiguratorAuth || userType == UserType.ConfiguratorEncryptionAuth;
                        return false;
                    }

            // Any mismatch in value type, parameter type or non-bool target ends here, so Avalonia
            // reports a binding error rather than receiving a value.
            return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
