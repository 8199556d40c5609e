/*
 * DTO for stem-frequency profiles with an index. It records the main and index profile identities
 * that the object's constructor needs, alongside the base description.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.DriverSystem.Dto
{
    public class StemFrequencyProfileWithIndexDto : DlmsObjectDto
    {
        public SpodesObject MainProfile { get; set; }
        public SpodesObject IndexProfile { get; set; }

        public StemFrequencyProfileWithIndexDto() { }

        public StemFrequencyProfileWithIndexDto(StemFrequencyProfileWithIndex dlmsObject) : base(dlmsObject)
        {
            MainProfile = dlmsObject.MainProfile;
            IndexProfile = dlmsObject.IndexProfile;
        }

        /// <summary>
        /// Deserializes as this subclass so MainProfile and IndexProfile are populated.
        /// </summary>
        public static StemFrequencyProfileWithIndexDto? Parse(DlmsObjectContainer container)
        {
            return JsonSerializer.Deserialize<StemFrequencyProfileWithIndexDto>(container.Value);
        }

        public override DlmsObject Restore()
        {
            // ObjectType is read from JSON, so it must derive from StemFrequencyProfileWithIndex
            // before being instantiated.
            if (ObjectType == null || !typeof(StemFrequencyProfileWithIndex).IsAssignableFrom(ObjectType))
                throw new InvalidOperationException($"Type '{ObjectType}' is not a stem frequency profile type.");
            // Obis is not passed; the constructor takes the main profile, the index profile, then
            // SpodesObject. Methods are reapplied before attributes.
            var obj = Activator.CreateInstance(ObjectType, MainProfile, IndexProfile, SpodesObject) as StemFrequencyProfileWithIndex;
            obj.UpdateMethods(Methods);
            obj.UpdateAttributes(Attributes);
            return obj;
        }
    }
}
