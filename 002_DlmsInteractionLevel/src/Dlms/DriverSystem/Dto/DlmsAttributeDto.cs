/*
 * Captures an attribute's index, data type and access mode as a JSON-friendly record. Generic
 * attributes also carry their value type and the converter's runtime type, both written as type
 * names by CustomJsonConverterForType.
 */
using Dlms.Client.Apdu;
using Dlms.DriverSystem.Dto.Converter;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;
using System.Linq;
using System.Text.Json.Serialization;

namespace Dlms.DriverSystem.Dto
{
    public class DlmsAttributeDto
    {
        [JsonConverter(typeof(CustomJsonConverterForType))]
        public Type? GenericType { get; set; }
        public DlmsDataType DataType { get; set; }
        [JsonConverter(typeof(CustomJsonConverterForType))]
        public Type? CustomConverterType { get; set; }
        public AccessMode AccessMode { get; set; }
        public byte Index { get; set; }

        public DlmsAttributeDto()
        {

        }

        /// <summary>
        /// Used for non-generic attributes, so GenericType and CustomConverterType stay null.
        /// </summary>
        public static DlmsAttributeDto Create(DlmsAttribute attribute)
        {
            return
            new DlmsAttributeDto()
            {
                Index = attribute.Index,
                DataType = attribute.DataType,
                AccessMode = attribute.AccessMode
            };
        }

        /// <summary>
        /// Invoked by reflection from DlmsObjectDto's constructor, with T taken from the
        /// attribute's runtime type. CustomConverterType stays null when no converter is set.
        /// </summary>
        public static DlmsAttributeDto CreateGeneric<T>(DlmsAttribute<T>attribute)
        {
            return new DlmsAttributeDto()
            {
                Index = attribute.Index,
                DataType = attribute.DataType,
                AccessMode = attribute.AccessMode,
                GenericType = typeof(T),
                CustomConverterType = attribute?.CustomConverter?.GetType()
        };
        }
    }
}
