namespace Dlms.Client.DlmsObjectModels
{
    /// <summary>
    /// This enumeration defines some simple scalers that converters can use
    /// when converting a value from one unit to another.
    /// </summary>
    public enum AdditionalScaler : int
    {
        /// <summary>No additional scaling is required.</summary>
        None = 0,

        /// <summary>Scale the value by 1/1000.</summary>
        Milli = 3,

        /// <summary>Scale the value by 1000.</summary>
        Kilo = -3,

        /// <summary>Scale the value by 1/100.</summary>
        Hundred = 2
    }
}
