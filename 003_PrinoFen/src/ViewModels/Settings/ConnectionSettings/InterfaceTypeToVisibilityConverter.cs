/*
 * Binding converter that tells whether the bound interface type equals the type passed as the
 * converter parameter, for bool targets such as visibility flags.
 */
using System;
using System.Globalization;
using PrinoFen.ViewModels.Settings.ConnectionSettings;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public class InterfaceTypeToVisibilityConverter : Avalonia.Data.Converters.IValueConverter
    {
        /// <summary>
        /// For example, value TCP with parameter TCP gives true, and with parameter Rs gives false.
        /// A value or parameter of another type, or a target type not assignable to bool, yields a
        /// binding error notification rather than false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is InterfaceType)
            {
                var interfaceType = (InterfaceType)value;
                if (parameter is InterfaceType)
                {
                    var targetInterfaceType = (InterfaceType)parameter;
                    if (targetType.IsAssignableTo(typeof(bool)))
                        return interfaceType == targetInterfaceType;
                }
            }
            return new Avalonia.Data.BindingNotification(new InvalidCastException(), Avalonia.Data.BindingErrorType.Error);
        }

        /// <summary>
        /// The converter is one-way only; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
