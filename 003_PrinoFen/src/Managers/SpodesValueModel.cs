/*
 * Holds an attribute value with its support and read-only flags. The attribute constructor takes
 * the value and availability, and IsReadOnly stays true unless set.
 */
using Dlms.InteractionLevel.DlmsObjectModels;

namespace PrinoFen.Managers;

public class SpodesValueModel<T>
{
    public T Value { get; set; }
    public bool IsSupported { get; set; } = true;
    public bool IsReadOnly { get; set; } = true;

    public SpodesValueModel()
    {

    }

    public SpodesValueModel(DlmsAttribute<T> attribute)
    {
        Value = attribute.Value;
        IsSupported = attribute.IsAvailable;
    }
}
