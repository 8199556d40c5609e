/*
 * Turns a DLMS object into a serializable description and rebuilds the object from it; the
 * description holds the OBIS code, SPODES identity, attribute and method descriptors, and concrete
 * runtime type. Create picks the DTO subclass by the object's runtime type. Parse picks the
 * subclass to deserialize by matching the container's type-name string. Restore, overridden per
 * subclass, instantiates the recorded type and reapplies methods, then attributes.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem.Dto.Converter;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.DriverSystem.Dto;

public class DlmsObjectDto
{
    public string? Obis { get; set; }
    public SpodesObject SpodesObject { get; set; }
    
    public DlmsAttributeDto[]? Attributes { get; set; }
    
    public DlmsMethodDto[]? Methods { get; set; }
    
    [JsonConverter(typeof(CustomJsonConverterForType))]
    public Type ObjectType { get; set; }

    public virtual DlmsObject Restore()
    {
        // ObjectType comes from JSON, so it must be present and derive from DlmsObject before it
        // is instantiated.
        if (ObjectType == null || !typeof(DlmsObject).IsAssignableFrom(ObjectType))
            throw new InvalidOperationException($"Type '{ObjectType}' is not a DLMS object type.");
        // The concrete type needs a public constructor taking (string, SpodesObject) with the OBIS
        // code and SPODES identity; methods are applied before attributes.
        var obj = Activator.CreateInstance(ObjectType, Obis, SpodesObject) as DlmsObject;
        obj.UpdateMethods(Methods);
        obj.UpdateAttributes(Attributes);
        return obj;
    }

    public DlmsObjectDto(DlmsObject dlmsObject)
    {
        Obis = dlmsObject.Obis;
        SpodesObject = dlmsObject.SpodesObject;
        Attributes = dlmsObject.GetAttributes().Select(x =>
        {
            // An attribute's T is known only at runtime, so CreateGeneric<T> is built by
            // reflection from the first generic argument. For example, a DlmsAttribute<Version>
            // yields GenericType typeof(Version).
            if (x.GetType().IsGenericType)
                return typeof(DlmsAttributeDto).GetMethod("CreateGeneric").MakeGenericMethod(x.GetType().GetGenericArguments()[0]).Invoke(this,new[] {x}) as DlmsAttributeDto;
            else
                return DlmsAttributeDto.Create(x);
        }).ToArray();
        Methods = dlmsObject.GetMethods().Select(x =>
        {
            if (x.GetType().IsGenericType)
                return typeof(DlmsMethodDto).GetMethod("CreateGeneric").MakeGenericMethod(x.GetType().GetGenericArguments()[0]).Invoke(this, new[] { x }) as DlmsMethodDto;
            else
                return DlmsMethodDto.Create(x);
        }).ToArray();
        ObjectType = dlmsObject.GetType();
    }

    public DlmsObjectDto(string obis, SpodesObject spodesObject)
    {
        Obis = obis;
        SpodesObject = spodesObject;
    }

    public DlmsObjectDto()
    {

    }

    /// <summary>
    /// These are substring matches on the short type name, tested in this order. Anything unmatched
    /// is deserialized as the base DTO, so fields that only a subclass declares are not read.
    /// </summary>
    public static DlmsObjectDto? Parse(DlmsObjectContainer container)
    {
        if (container.ObjectType.Contains(typeof(ProfileWithScaler).Name))
            return DlmsObjectProfileWithScalerDto.Parse(container);
        else if (container.ObjectType.Contains(typeof(EventProfile).Name))
            return EventProfileDto.Parse(container);
        else if (container.ObjectType.Contains(typeof(StemFrequencyProfileWithIndex).Name))
            return StemFrequencyProfileWithIndexDto.Parse(container);
        
        return JsonSerializer.Deserialize<DlmsObjectDto>(container.Value);


    }
    /// <summary>
    /// Chooses the DTO subclass by pattern matching in this order, falling back to the base DTO for
    /// any other object.
    /// </summary>
    public static DlmsObjectDto? Create(DlmsObject dlmsObject)
    {
        if (dlmsObject is ProfileWithScaler profile)
        {
            return new DlmsObjectProfileWithScalerDto(profile);
        }
        else if (dlmsObject is StemFrequencyProfileWithIndex stemProfile)
        {
            return new StemFrequencyProfileWithIndexDto(stemProfile);
        }
        else if (dlmsObject is EventProfile eventProfile)
        {
            return new EventProfileDto(eventProfile);
        }
        else
            return new DlmsObjectDto(dlmsObject);
    }
}
