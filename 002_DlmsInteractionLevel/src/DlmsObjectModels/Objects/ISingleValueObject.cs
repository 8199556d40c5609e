using Dlms.InteractionLevel.DlmsObjectModels.Converters;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

/// <summary>
/// This interface should be implemented by all spodes data types
/// to allow work with them as external in drivers
/// </summary>
public interface ISingleValueObject
{
    /// <summary>
    /// Needed to read the value from the device and update it
    /// </summary>
    Task<bool> UpdateValue(DlmsManager dlmsManager);

    /// <summary>
    /// Should be implemented by data types classes
    /// </summary>
    string GetValueString();
}
