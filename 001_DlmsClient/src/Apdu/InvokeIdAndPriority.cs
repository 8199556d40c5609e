namespace Dlms.Client.Apdu;

/// <summary>
/// Invoke-Id-And-Priority byte: bits 0-3 invoke id, bit 6 confirmed, bit 7 high priority.
/// </summary>
public class InvokeIdAndPriority
{
    private readonly byte _value;

    /// <summary>
    /// Invoke id 1, confirmed, high priority (0xC1).
    /// </summary>
    public InvokeIdAndPriority() : this(0xC1)
    {
    }

    public InvokeIdAndPriority(byte value)
    {
        _value = value;
    }

    public byte GetData()
    {
        return _value;
    }
}
