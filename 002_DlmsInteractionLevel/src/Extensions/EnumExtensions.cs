/*
 * Turns enum values into display text. Each overload reads the DescriptionAttribute on the value's
 * declared enum field and falls back to the member name when there is none. GetCustomAttributes
 * also matches subclasses, so a LocalizedDescriptionAttribute counts as well and supplies its
 * localized text.
 */
using Dlms.Client.DlmsObjectModels;
using System.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;

namespace Dlms.InteractionLevel.Extensions;

public static class EnumExtensions
{
    public static string GetDescription(this LcdSettings enumValue)
    {
        // Reflection goes from the value's name to its field, and the attributes are read without
        // inheritance.
        DescriptionAttribute[] attributes = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
        // Only the first attribute found is used, and a member without one returns its own name.
        return attributes?.Length > 0 ? attributes[0].Description : enumValue.ToString();
    }

    /// <summary>
    /// Same lookup as the LcdSettings overload, applied to TamperMode.
    /// </summary>
    public static string GetDescription(this TamperMode enumValue)
    {
        DescriptionAttribute[] attributes = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
        return attributes?.Length > 0 ? attributes[0].Description : enumValue.ToString();
    }

    /// <summary>
    /// Same lookup as above, applied to MeterPowerStateEnum.
    /// </summary>
    public static string GetDescription(this MeterPowerStateEnum enumValue)
    {
        DescriptionAttribute[] attributes = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
        return attributes?.Length > 0 ? attributes[0].Description : enumValue.ToString();
    }

    /// <summary>
    /// Same lookup as above, applied to IndicationMode.
    /// </summary>
    public static string GetDescription(this IndicationMode enumValue)
    {
        DescriptionAttribute[] attributes = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
        return attributes?.Length > 0 ? attributes[0].Description : enumValue.ToString();
    }

    /// <summary>
    /// Same lookup as above, applied to SpodesObject.
    /// </summary>
    public static string GetDescription(this SpodesObject enumValue)
    {
        DescriptionAttribute[] attributes = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
        return attributes?.Length > 0 ? attributes[0].Description : enumValue.ToString();
    }
}
