/*
 * Wraps one indexed attribute of a DLMS object: its data type, access mode, time of last change
 * and a typed value, turned into an APDU for writing and parsed from a response after reading. The
 * non-generic base lets callers handle attributes without knowing T. Read and WriteIfAvailable
 * pass the exchange to the owning DlmsObject by this attribute's Index, then report or supply this
 * Value.
 */
using Dlms.Client.Apdu;
using Dlms.DriverSystem.Dto;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System.Threading.Tasks;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;

namespace Dlms.InteractionLevel.DlmsObjectModels;

public abstract class DlmsAttribute{
    protected DlmsAttribute(DlmsDataType dataType, byte index, AccessMode mode)
    {
        DataType = dataType;
        Index = index;
        AccessMode = mode;
    }

    public DlmsDataType DataType { get; set; }
    public byte Index { get; set; }
    public DateTime? LastUpdate { get; protected set; }
    public AccessMode AccessMode { get; set; }
    /// <summary>
    /// Only the four write-capable modes count, so read-only modes and NoAccess give false.
    /// </summary>
    public bool CanWrite => AccessMode is AccessMode.Write or AccessMode.AuthenticatedWrite or AccessMode.AuthenticatedReadWrite or AccessMode.ReadWrite; 
    public bool IsAvailable => AccessMode != AccessMode.NoAccess;
    public abstract bool SetValue(Responses.Response response, DlmsManager manager);
    public abstract object? GetValue();
    public abstract ApduObject GetApdu(DlmsManager manager);
    
    public  virtual bool Init(DlmsAttributeDto dto)
    {
        // A DTO for another index is ignored and false is returned, with every setting left
        // unchanged.
        if (dto.Index != Index) return false;
        DataType = dto.DataType;
        AccessMode = dto.AccessMode;
        return true;
    }

}

public class DlmsAttribute<T> : DlmsAttribute
{
    private T _value;

    public DlmsAttribute(DlmsDataType dataType, byte index, CustomDlmsTypeConverter<T> converter, AccessMode mode) : base(dataType, index, mode)
    {
        CustomConverter = converter;
    }


    public T Value
    {
        get => _value;
        // Every assignment stamps LastUpdate with local time, including default or null values
        // stored by SetValue.
        set
        {
            _value = value;
            LastUpdate = DateTime.Now;
        }
    }

    public CustomDlmsTypeConverter<T> CustomConverter { get; set; }


    public override bool Init(DlmsAttributeDto dto)
    {
        if (dto.Index != Index)
        {
            return false;
        }

        DataType = dto.DataType;
        AccessMode = dto.AccessMode;
        // A null converter type clears CustomConverter, so conversion falls back to
        // StandartTypeConverter. A type that is not a CustomDlmsTypeConverter<T> makes the cast
        // throw.
        CustomConverter = (CustomDlmsTypeConverter<T>)(dto.CustomConverterType == null ? null : Activator.CreateInstance(dto.CustomConverterType));
        return true;
    }

    public override ApduObject GetApdu(DlmsManager manager)
    {
        if (CustomConverter != null)
        {
            return CustomConverter.Convert(Value, manager);
        }

        return StandartTypeConverter.ConvertType(Value, DataType);
    }

    public override bool SetValue(Response response, DlmsManager manager)
    {
        // With no value, false is returned and Value and LastUpdate stay as they were.
        if (response.Value == null)
        {
            return false;
        }

        // A None-typed value stores default(T) and counts as success.
        if (response.Value.DataType == DlmsDataType.None)
        {
            Value = default(T)!;
            return true;
        }

        if (CustomConverter != null)
        {
            var parsedValue = CustomConverter.Convert(response.Value, manager);
            // Value is stored before the null check, so a failed conversion still overwrites Value
            // and LastUpdate and marks the response with ConvertationError.
            Value = parsedValue;
            if (parsedValue == null)
            {
                response.Error = new ConvertationError();
                return false;
            }

            return true;
        }


        var data = StandartTypeConverter.ConvertType<T>(response.Value);
        Value = data;
        if (data == null)
        {
            response.Error = new ConvertationError();
            return false;
        }

        return true;
    }

    public override object GetValue()
    {
        return Value;
    }

    public async Task<MeterValue<T>?> Read(DlmsObject dlmsObject, DlmsManager manager)
    {
        // NoAccess returns an unsupported MeterValue without any exchange with the meter.
        if (!IsAvailable)
        {
            return new MeterValue<T>
                { IsSupported = false };
        }

        if ((await dlmsObject.UpdateValues(manager, Index)).IsOk)
        {
            return new MeterValue<T>(Value, dlmsObject.GetAttribute(Index).AccessMode.IsReadOnly());
        }

        return null;
    }

    public async Task<bool> WriteIfAvailable(DlmsObject dlmsObject, DlmsManager manager, MeterValue<T> model)
    {
        if (!model.NeedWrite)
        {
            return true;
        }

        // Value is set before the availability check, so with NoAccess the new value is kept
        // locally and true is returned without writing.
        Value = model.Value;
        if (!IsAvailable)
        {
            return true;
        }

        return (await dlmsObject.WriteValue(manager, Index)).IsOk;
    }

    public async Task<bool> Read(DlmsObject dlmsObject, DlmsManager manager, MeterValue<T> modelValue)
    {
        // On a failed read false is returned and modelValue is left untouched.
        var meterValueToAdd = await Read(dlmsObject, manager);
        if (meterValueToAdd == null)
        {
            return false;
        }

        modelValue.Init(meterValueToAdd);
        return true;
    }
}
