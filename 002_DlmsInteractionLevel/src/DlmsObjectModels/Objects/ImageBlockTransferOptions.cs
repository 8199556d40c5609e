/*
 * Immutable record that pairs a block number with that block's bytes.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public record ImageBlockTransferOptions(uint BlockNumber, byte[] Data);

}
