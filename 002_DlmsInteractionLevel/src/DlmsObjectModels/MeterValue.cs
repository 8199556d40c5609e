/*
 * Holds a meter value with support, read-only and pending-write flags. Only the value constructor
 * marks it supported, and Init copies everything except NeedWrite.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels;

public class MeterValue<T>
{
    public T? Value { get; set; }

    public bool NeedWrite { get; set; } = true;

    public bool IsSupported { get; set; }

    public bool IsReadOnly { get; set; }

    public MeterValue()
    {
        IsSupported = false;
        Value = default;
    }

    public void Init(MeterValue<T> meterValue)
    {
        Value = meterValue.Value;
        IsReadOnly = meterValue.IsReadOnly;
        IsSupported = meterValue.IsSupported;
    }

    public MeterValue(T? value, bool isReadOnly = false)
    {
        Value = value;
        IsReadOnly = isReadOnly;
        IsSupported = true;
    }

    public override string ToString()
    {
        // A null Value prints as NULL.
        return Value?.ToString() ?? "NULL";
    }
}
