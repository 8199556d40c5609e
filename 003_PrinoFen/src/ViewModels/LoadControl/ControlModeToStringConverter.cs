/*
 * Shows a ControlMode as the localised mode title followed by its numeric value.
 */
using Avalonia.Data;
using Avalonia.Data.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;
using System;
using System.Globalization;

namespace PrinoFen.ViewModels.LoadControl
{
    public class ControlModeToStringConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if(value is ControlMode mode)
            {
                // For example, mode value 3 gives the ModeTitle text followed by " 3".
                return $"{Assets.StringResources.ModeTitle} {(int)mode}";
            }

            return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // The converter works one way, so converting back always yields an empty string.
            return "";
        }
    }
}
