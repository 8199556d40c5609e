// Stand-in for the IntelHex package, which no registry here serves: the listener the parser reports to.
namespace IntelHex;

/// <summary>
/// Receives what <see cref="Parser"/> reads from an Intel HEX file.
/// </summary>
public interface IDataListener
{
    /// <summary>
    /// One data record: its bytes and the absolute address of the first one.
    /// </summary>
    void Data(uint address, byte[] data);

    /// <summary>
    /// The end-of-file record was read.
    /// </summary>
    void Eof();
}
