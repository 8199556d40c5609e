/*
 * Turns ArchiveStatus values into display text. Each member's Description attribute is used when
 * present, and its name otherwise.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace PrinoFen.Managers.Services.Archives;

public static class ArchiveStatusHelper
{
    public static string GetOneValueDescription(this ArchiveStatus enumValue)
    {
        // Reflection finds the enum field named by the value. If no field matches, for example for
        // a combined value, the result is null and the name is returned.
        var descriptionAttributes = (DescriptionAttribute[]?)enumValue.GetType()
            .GetField(enumValue.ToString())
            ?.GetCustomAttributes(typeof(DescriptionAttribute), false);
        if (descriptionAttributes != null && descriptionAttributes.Length > 0)
        {
            return descriptionAttributes[0].Description;
        }

        return enumValue.ToString();
    }

    /// <summary>
    /// Returns an empty string for null or Ok. Otherwise it concatenates the text of each set
    /// member, each followed by ';'. With two flags set, the result is "textA;textB;", with the
    /// order following Enum.GetValues.
    /// </summary>
    public static string GetDescription(this ArchiveStatus? status)
    {
        if (!status.HasValue)
        {
            return string.Empty;
        }

        if (status.Value == ArchiveStatus.Ok)
        {
            return string.Empty;
        }

        var result = new StringBuilder();
        foreach (Enum value in Enum.GetValues(typeof(ArchiveStatus)))
        {
            // Any member whose bits are all present is listed, combined members included; Ok has
            // no bits and is skipped.
            if ((ArchiveStatus)value != ArchiveStatus.Ok && status.Value.HasFlag(value))
            {
                result.Append(((ArchiveStatus)value).GetOneValueDescription());
                result.Append(';');
            }
        }

        return result.ToString();
    }
}
