/*
 * Turns an AddressSourceType binding value into true when it equals the AddressSourceType passed
 * as the converter parameter, otherwise false. Conversion runs one way only.
 */
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Converters;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings
{
    public class AddressSourceTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is AddressSourceType addressSource)
                if (parameter is AddressSourceType parValue)
                    if (targetType.IsAssignableTo(typeof(bool)))
                        return addressSource == parValue;

            // A wrong value type, wrong parameter type or non-bool target yields a binding error
            // instead of a bool.
            return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
