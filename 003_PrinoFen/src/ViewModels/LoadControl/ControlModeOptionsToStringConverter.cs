/*
 * Converts a ControlModeOptions flags value to display text. Only options set in both the bound
 * value and the converter parameter are shown, and they appear in VisibleOptions order.
 */
using Avalonia.Data;
using Avalonia.Data.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrinoFen.ViewModels.LoadControl
{
    public class ControlModeOptionsToStringConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if(value is ControlModeOptions option)
            {
                if(parameter is ControlModeOptions checkedOption)
                {
                    // Text is produced only for string targets. Any other target type falls
                    // through to the error below.
                    if (targetType.IsAssignableTo(typeof(string)))
                    {
                        List<ControlModeOptions> list = new List<ControlModeOptions>();
                        // For example, a value of B|C|F with a parameter of C|F|G gives the list
                        // C,F, which is returned as "(C,F)".
                        foreach (var opt in VisibleOptions)
                        {
                            if (option.HasFlag(opt) && checkedOption.HasFlag(opt))
                            {
                                list.Add(opt);
                            }
                        }

                        if(list.Count > 0)
                        {
                            return "("+string.Join(',', list)+")";
                        }
                        else
                        {
                            // "-" means the value and the parameter share none of the visible
                            // options.
                            return "-";
                        }
                    }
                }
            }

            // A wrong value type, a missing or wrong parameter, or a non-string target gives a
            // binding error instead of an exception.
            return new BindingNotification(new InvalidCastException(), BindingErrorType.Error);
        }

        /// <summary>
        /// The converter works one way only, so it returns null back to the source.
        /// </summary>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// The order of this array sets the order of names in the output. Options not listed here
        /// are never shown.
        /// </summary>
        private static readonly ControlModeOptions[] VisibleOptions = new ControlModeOptions[]
        {
            ControlModeOptions.B, ControlModeOptions.C, ControlModeOptions.F, ControlModeOptions.G, ControlModeOptions.M, ControlModeOptions.S, ControlModeOptions.A,
            ControlModeOptions.D, ControlModeOptions.E, ControlModeOptions.H, ControlModeOptions.K, ControlModeOptions.P
        };
    }
}
