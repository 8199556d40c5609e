/*
 * Pairs a DLMS unit and scaler with a combobox title; the two-argument constructor derives that
 * title through the GetScalerDescription extension.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.Extensions;

namespace PrinoFen.ViewModels.AppPreferences
{
    public record UnitSettingsComboboxItem(DlmsUnit unit, AdditionalScaler Scaler, string Title)
    {
        /// <summary>Constructs <see cref="UnitSettingsComboboxItem"/> class</summary>
        /// <param name="unit">Desired unit</param>
        public UnitSettingsComboboxItem(DlmsUnit unit, AdditionalScaler scaler) : this(unit, scaler, GetTitle(unit, scaler))
        { }
        private static string GetTitle(DlmsUnit unit, AdditionalScaler scaler)
        {
            // Record equality also compares Title, which this call fills from the unit and scaler.
            return unit.GetScalerDescription(scaler);
        }
    }
}
