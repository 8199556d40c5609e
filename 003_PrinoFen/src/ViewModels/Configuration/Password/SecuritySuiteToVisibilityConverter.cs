using System;
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace PrinoFen.ViewModels.Configuration.Password;

public class SecuritySuiteToVisibilityConverter : IValueConverter
{
    /// <summary>
    /// True when the bound suite equals the parameter suite; a null parameter matches a suite not
    /// read yet (null).
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (targetType.IsAssignableTo(typeof(bool)))
            return Equals(value, parameter);

        return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
