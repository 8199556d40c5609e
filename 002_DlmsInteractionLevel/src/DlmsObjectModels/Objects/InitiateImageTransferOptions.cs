/*
 * Immutable record that carries an image identifier string and its size.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public record InitiateImageTransferOptions(string Id, uint Size);
}
