/*
 * Serializes System.Type as its assembly-qualified name and reads it back through Type.GetType
 * with a custom assembly resolver.
 */
using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Dlms.DriverSystem.Dto.Converter
{
    public class CustomJsonConverterForType : JsonConverter<Type>
    {
        public override Type? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return Type.GetType(reader.GetString(), AssemblyResolver, null);

        }
        private static System.Reflection.Assembly AssemblyResolver(System.Reflection.AssemblyName assemblyName)
        {
            // Clearing the version lets Assembly.Load bind to whichever version of the assembly is
            // present rather than the exact one written.
            assemblyName.Version = null;
            return System.Reflection.Assembly.Load(assemblyName);
        }

        public override void Write(Utf8JsonWriter writer, Type value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.AssemblyQualifiedName);
        }
    }
}
