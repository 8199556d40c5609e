/*
 * Register variant whose value type is a type parameter instead of a number, declaring a value, a
 * scaler structure and a reset method with their DLMS indices.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

/// <summary>
/// Кастомный readable register, тип value определяется шаблоном. (т.е. не числовой)
/// </summary>
public class DlmsNotNumberRegister<T> : DlmsObject
{
    public override string Obis { get; set; }

    public override Client.DlmsObjectModels.SpodesObject SpodesObject { get; set; }

    public override ObjectType ObjectType { get => ObjectType.Register; }

    /// <summary>
    /// By default the expected wire type is DoubleLongUnsigned whatever T is; the base Get rejects
    /// a reply of any other type with InvalidDataTypeError.
    /// </summary>
    public DlmsAttribute<T> Value { get; set; } = new DlmsAttribute<T>(Client.Apdu.DlmsDataType.DoubleLongUnsigned, 2, null, AccessMode.Read);
    /// <summary>
    /// Attribute 3 is decoded as a scaler-unit structure by its converter.
    /// </summary>
    public DlmsAttribute<DlmsRegisterScalerUnitStructure> Scaler { get; } = new DlmsAttribute<DlmsRegisterScalerUnitStructure>(Client.Apdu.DlmsDataType.Structure, 3, new DlmsRegisterScalerUnitStructureConverter(), AccessMode.Read);
    /// <summary>
    /// Reset is method 1 and is invoked with a Null argument.
    /// </summary>
    public DlmsMethod Reset { get; } = new DlmsMethod(Client.Apdu.DlmsDataType.Null, 1, MethodAccessMode.Access);

    public DlmsNotNumberRegister(string obis, Client.DlmsObjectModels.SpodesObject spodesObject)
    {
        this.Obis = obis;
        this.SpodesObject = spodesObject;
    }
}
