/*
 * DTO for profile-with-scaler objects that also records the main and scaler profile identities
 * their constructor needs.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.DriverSystem.Dto;

public class DlmsObjectProfileWithScalerDto : DlmsObjectDto
{
    public SpodesObject Profile { get; set; }
    public SpodesObject ScalerProfile { get; set; }

    public DlmsObjectProfileWithScalerDto() { }

    public DlmsObjectProfileWithScalerDto(ProfileWithScaler dlmsObject) : base(dlmsObject)
    {
        Profile = dlmsObject.MainProfile;
        ScalerProfile = dlmsObject.ScalerProfile;
    }

    /// <summary>
    /// Deserializes straight to this subclass so Profile and ScalerProfile are read from the JSON.
    /// </summary>
    public static DlmsObjectProfileWithScalerDto? Parse(DlmsObjectContainer container)
    {
        return JsonSerializer.Deserialize<DlmsObjectProfileWithScalerDto>(container.Value);
    }

    public override DlmsObject Restore()
    {
        if (ObjectType == null || !typeof(ProfileWithScaler).IsAssignableFrom(ObjectType))
            throw new InvalidOperationException($"Type '{ObjectType}' is not a profile with scaler type.");
        // Obis is not passed. The type needs a constructor taking the main profile, the scaler
        // profile, then SpodesObject; methods are reapplied before attributes.
        var obj = Activator.CreateInstance(ObjectType, Profile, ScalerProfile, SpodesObject) as ProfileWithScaler;
        obj.UpdateMethods(Methods);
        obj.UpdateAttributes(Attributes);
        return obj;
    }
}
