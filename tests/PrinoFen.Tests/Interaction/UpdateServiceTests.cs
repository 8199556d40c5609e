/*
 * Checks the static block splitter that the stem update service uses on an image, through a
 * subclass that only exposes it. The tests cover block numbering, block sizes, that the blocks
 * rejoin into the original bytes, and a zero block size.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Stem;
using Xunit;

namespace PrinoFen.Tests.Interaction;

public class UpdateServiceTests
{
    /// <summary>
    /// Splitter derives from the base only so the test can call its static SplitImage; its private
    /// constructor is never called.
    /// </summary>
    private class Splitter : BaseStemUpdateService
    {
        private Splitter() : base(SpodesObject.PuImageTransfer, TimeSpan.Zero)
        {
        }

        public static List<ImageBlockTransferOptions>? Split(byte[] image, uint blockSize) => SplitImage(image, blockSize);
    }

    [Fact]
    public void SplitImage_NumbersBlocksFromZero_LastBlockHoldsTheRest()
    {
        var image = Enumerable.Range(0, 10).Select(x => (byte)x).ToArray();

        // Worked case: 10 bytes in blocks of 4 give blocks 0, 1 and 2 holding 4, 4 and 2 bytes;
        // joined in order they are the original image.
        var blocks = Splitter.Split(image, 4)!;

        Assert.Equal(new uint[] { 0, 1, 2 }, blocks.Select(x => x.BlockNumber));
        Assert.Equal(new[] { 4, 4, 2 }, blocks.Select(x => x.Data.Length));
        Assert.Equal(image, blocks.SelectMany(x => x.Data));
    }

    [Fact]
    public void SplitImage_BlockSizeZero_GivesNull()
    {
        Assert.Null(Splitter.Split(new byte[] { 1 }, 0));
    }
}
