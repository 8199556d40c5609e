/*
 * Pairs a type-name string, matched by substring in DlmsObjectDto.Parse, with the object's raw
 * JSON.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Dlms.DriverSystem.Dto.Converter;

namespace Dlms.DriverSystem.Dto;

public class DlmsObjectContainer
{
    public string? ObjectType { get; set; }
    public JsonElement Value { get; set; }

    public DlmsObjectContainer() { }

}
