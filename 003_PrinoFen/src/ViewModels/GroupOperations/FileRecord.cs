namespace PrinoFen.ViewModels.GroupOperations;

/// <summary>
/// One file of a group read: its bytes and the entry name it gets in the ZIP.
/// </summary>
public class FileRecord(byte[] data, string name)
{
    public byte[] Data { get; } = data;

    public string Name { get; } = name;
}
