/*
 * Mirrors DlmsAttributeDto for methods: index, data type and method access mode. Generic methods
 * also carry their argument type and the converter's runtime type, written as type names.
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
    public class DlmsMethodDto
    {
        [JsonConverter(typeof(CustomJsonConverterForType))]
        public Type? GenericType { get; set; }
        public DlmsDataType DataType { get; set; }
        [JsonConverter(typeof(CustomJsonConverterForType))]
        public Type? CustomConverterType { get; set; }
        public byte Index { get; set; }
        public MethodAccessMode AccessMode { get; set; }

        /// <summary>
        /// For non-generic methods, so GenericType and CustomConverterType remain null.
        /// </summary>
        public static DlmsMethodDto Create(DlmsMethod method)
        {
            return new DlmsMethodDto()
            {
                Index = method.Index,
                DataType = method.DataType,
                AccessMode = method.AccessMode,
            };
        }

        /// <summary>
        /// Looked up by name and invoked through reflection in DlmsObjectDto's constructor, with T
        /// from the method object's generic argument. Without a converter, CustomConverterType
        /// stays null.
        /// </summary>
        public static DlmsMethodDto CreateGeneric<T>(DlmsMethod<T> method)
        {
            return new DlmsMethodDto()
            {
                Index = method.Index,
                DataType = method.DataType,
                AccessMode = method.AccessMode,
                GenericType = typeof(T),
                CustomConverterType = method?.CustomConverter?.GetType()
            };
        }

        public DlmsMethodDto()
        {

        }
    }
}
