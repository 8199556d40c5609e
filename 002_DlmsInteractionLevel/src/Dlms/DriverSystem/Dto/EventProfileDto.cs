/*
 * DTO for event profile objects that also stores the runtime type of the object's event profile
 * converter. Restore can then create a fresh converter and pass it to the event profile's
 * constructor.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem.Dto.Converter;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfilesConverters;

namespace Dlms.DriverSystem.Dto;

public class EventProfileDto : DlmsObjectDto
{
    [JsonConverter(typeof(CustomJsonConverterForType))]
    public Type? EventProfileConverter { get; set; }
    [JsonConverter(typeof(CustomJsonConverterForType))]
    public Type Class { get; set; }
    public EventProfileDto() { }

    /// <summary>
    /// Records only the converter's type, not its state. The base constructor has already captured
    /// OBIS, attributes and methods.
    /// </summary>
    public EventProfileDto(EventProfile dlmsObject) : base(dlmsObject)
    {
        EventProfileConverter = dlmsObject.EventProfileConverter.GetType();
    }

    public static EventProfileDto? Parse(DlmsObjectContainer container)
    {
        return JsonSerializer.Deserialize<EventProfileDto>(container.Value);
    }

    public override DlmsObject Restore()
    {
        // Both types come from JSON and are validated before anything is created. The converter
        // type must derive from BaseEventProfileConverter and have a parameterless constructor.
        if (EventProfileConverter == null || !typeof(BaseEventProfileConverter).IsAssignableFrom(EventProfileConverter))
            throw new InvalidOperationException($"Type '{EventProfileConverter}' is not an event profile converter type.");
        if (ObjectType == null || !typeof(EventProfile).IsAssignableFrom(ObjectType))
            throw new InvalidOperationException($"Type '{ObjectType}' is not an event profile type.");
        var modelConverter = Activator.CreateInstance(EventProfileConverter) as BaseEventProfileConverter;
        // Constructor arguments are the OBIS code, SpodesObject, then the new converter.
        var obj = Activator.CreateInstance(ObjectType, Obis, SpodesObject, modelConverter) as EventProfile;
        obj.UpdateMethods(Methods);
        obj.UpdateAttributes(Attributes);
        return obj;
    }
}
