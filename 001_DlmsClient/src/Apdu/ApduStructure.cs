namespace Dlms.Client.Apdu;

/// <summary>
/// Elements of an array or structure value; the owning ApduObject's DataType tells which.
/// </summary>
public class ApduStructure
{
    public List<ApduObject> Objects { get; }

    public int Count => Objects.Count;

    public ApduStructure(List<ApduObject> objects)
    {
        Objects = objects;
    }
}
