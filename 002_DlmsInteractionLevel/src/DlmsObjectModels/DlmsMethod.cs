/*
 * Describes an invocable method of a meter object by index, data type and access mode, and encodes
 * its argument as an APDU. The base class always encodes an empty None argument. The generic
 * subclass holds a typed Parameter and encodes it with a custom converter when one is set,
 * otherwise according to DataType.
 */
using Dlms.Client.Apdu;
using Dlms.DriverSystem.Dto;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels;

public class DlmsMethod
{
    public DlmsDataType DataType { get; set; }
    public byte Index { get; set; }
    public MethodAccessMode AccessMode { get; set; }

    public DlmsMethod(DlmsDataType dataType, byte index, MethodAccessMode mode)
    {
        Index = index;
        DataType = dataType;
        AccessMode = mode;
    }

    public virtual bool Init(DlmsMethodDto dto)
    {
        // A DTO for another index is rejected, and nothing is changed.
        if (dto.Index != Index)
        {
            return false;
        }

        DataType = dto.DataType;
        AccessMode = dto.AccessMode;
        return true;
    }

    public virtual ApduObject GetApdu(DlmsManager manager)
    {
        return new ApduObject(DlmsDataType.None);
    }

    public bool IsAvailable => AccessMode != MethodAccessMode.NotAvailable;
}

public class DlmsMethod<T> : DlmsMethod
{
    public DlmsMethod(DlmsDataType dataType, byte index, CustomDlmsTypeConverter<T>? converter, MethodAccessMode mode) : base(dataType, index, mode)
    {
        CustomConverter = converter;
    }

    public T Parameter { get; set; }

    public CustomDlmsTypeConverter<T>? CustomConverter { get; protected set; }

    public override bool Init(DlmsMethodDto dto)
    {
        if (dto.Index != Index)
        {
            return false;
        }

        DataType = dto.DataType;
        AccessMode = dto.AccessMode;
        // A null converter type clears any converter given to the constructor; a non-null type
        // needs a public parameterless constructor for Activator.CreateInstance.
        CustomConverter = (CustomDlmsTypeConverter<T>?)(dto.CustomConverterType == null ? null : Activator.CreateInstance(dto.CustomConverterType));
        return true;
    }

    public override ApduObject GetApdu(DlmsManager manager)
    {
        // With DataType None the Parameter is ignored, even when a converter is set.
        if (DataType == DlmsDataType.None)
        {
            return new ApduObject(DlmsDataType.None);
        }

        if (CustomConverter != null)
        {
            return CustomConverter.Convert(Parameter, manager);
        }

        return StandartTypeConverter.ConvertType(Parameter, DataType);
    }
}
