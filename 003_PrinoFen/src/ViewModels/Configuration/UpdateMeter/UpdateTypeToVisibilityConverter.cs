/*
 * Turns an UpdateType into a bool that is true when it equals the UpdateType given as converter
 * parameter. Other inputs, or a target that cannot take bool, yield an error binding notification.
 * Converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace PrinoFen.ViewModels.Configuration.UpdateMeter;

public class UpdateTypeToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is UpdateType val && 
            parameter is UpdateType parameterVal && 
            targetType.IsAssignableTo(typeof(bool)))
        {
            return val == parameterVal;
        }
        
        return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
