/*
 * Tests how links split a received byte stream into frames, and how they report timeouts and
 * cancellation. TestLink exposes the protected AddRecivedData and WaitRecivedFrame of
 * BaseDlmsLinkInterface, so chunks can be fed in any split and frames pulled out one at a time.
 * The TCP tests run DlmsTcp against a loopback listener and DlmsServerTcp against a loopback
 * client. They check that Open, Send, Recieve and Close move bytes both ways and that the open
 * state follows the connection.
 */
using System.Net;
using System.Net.Sockets;
using Dlms.Client.LinkInterface;
using Xunit;

namespace PrinoFen.Tests.Client;

public class LinkTests
{
    // 7 bytes between the flags; the 0x7E inside must not end the frame (the length decides).
    private static readonly byte[] FrameA = { 0x7E, 0xA0, 0x07, 0x03, 0x21, 0x93, 0x7E, 0x01, 0x7E };

    /// <summary>
    /// Length byte 08 counts the 8 bytes between the flags, giving a 10-byte frame used with FrameA
    /// in the split and back-to-back cases.
    /// </summary>
    private static readonly byte[] FrameB = { 0x7E, 0xA0, 0x08, 0x03, 0x21, 0x73, 0xAA, 0x55, 0x66, 0x7E };

    private sealed class TestLink : BaseDlmsLinkInterface
    {
        /// <summary>
        /// Hands the whole array over as one received chunk, as a single transport read would.
        /// </summary>
        public void Feed(params byte[] data) => AddRecivedData(data, data.Length);

        public Task<LinkLevelRecivedData> Next(int timeout = 1000, CancellationToken token = default)
            => WaitRecivedFrame(timeout, token);
    }

    /// <summary>
    /// Passing result.Message to Assert.True makes a failed wait report the link's reason, not just
    /// a data mismatch.
    /// </summary>
    private static async Task AssertFrame(byte[] expected, Task<LinkLevelRecivedData> recieve)
    {
        var result = await recieve;
        Assert.True(result.IsOk, result.Message);
        Assert.Equal(expected, result.Data);
    }

    [Fact]
    public async Task TwoFramesInOneChunk_AreReturnedOneByOne()
    {
        var link = new TestLink();
        link.Feed(FrameA.Concat(FrameB).ToArray());

        await AssertFrame(FrameA, link.Next());
        await AssertFrame(FrameB, link.Next());
        // Both frames came from one chunk, and nothing is left after them, so the third wait must
        // end with Timeout.
        Assert.Equal(LinkLevelError.Timeout, (await link.Next(50)).Error);
    }

    [Fact]
    public async Task FramesSharingOneFlag_BothGetTheirFlags()
    {
        var link = new TestLink();
        // FrameB loses its opening flag here. FrameA's closing flag has to open FrameB as well,
        // and the returned FrameB must still start with 7E.
        link.Feed(FrameA.Concat(FrameB.Skip(1)).ToArray());

        await AssertFrame(FrameA, link.Next());
        await AssertFrame(FrameB, link.Next());
    }

    [Fact]
    public async Task FrameSplitOverChunks_IsReturnedWhenComplete()
    {
        var link = new TestLink();
        link.Feed(FrameB.Take(2).ToArray());
        link.Feed(FrameB.Skip(2).Take(5).ToArray());

        // Only 7 of FrameB's 10 bytes have arrived, so the wait must time out rather than return a
        // partial frame.
        Assert.Equal(LinkLevelError.Timeout, (await link.Next(50)).Error);

        // The remaining 3 bytes complete the frame, which is now returned whole.
        link.Feed(FrameB.Skip(7).ToArray());
        await AssertFrame(FrameB, link.Next());
    }

    [Fact]
    public async Task LeadingGarbage_IsDropped()
    {
        var link = new TestLink();
        // Modem text, then a stray flag that opens no frame.
        link.Feed(new byte[] { 0x4F, 0x4B, 0x0D, 0x7E, 0x0A }.Concat(FrameA).ToArray());

        // Everything before the real frame, including the lone 7E followed by 0A, is discarded.
        await AssertFrame(FrameA, link.Next());
    }

    [Fact]
    public async Task CanceledWait_GivesCanceledError()
    {
        var link = new TestLink();
        // The token fires after 50 ms, long before the 5000 timeout, so the result must be
        // Canceled, not Timeout.
        using var cancel = new CancellationTokenSource(50);

        var result = await link.Next(5000, cancel.Token);

        Assert.False(result.IsOk);
        Assert.Equal(LinkLevelError.Canceled, result.Error);
    }

    [Fact]
    public async Task DlmsTcp_SendsAndReceivesOneFramePerCall()
    {
        // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var link = new DlmsTcp("127.0.0.1", port) { Timeout = 2000 };

            Assert.True(await link.Open());
            // Open can complete before the accept call because the started listener already
            // completes the TCP handshake and queues the connection.
            using var meter = await listener.AcceptTcpClientAsync();
            var stream = meter.GetStream();

            await link.Send(FrameA);
            var sent = new byte[FrameA.Length];
            await stream.ReadExactlyAsync(sent);
            Assert.Equal(FrameA, sent);

            // Two frames arrive in one write but must come back from two separate Recieve calls.
            await stream.WriteAsync(FrameB.Concat(FrameA).ToArray());
            await AssertFrame(FrameB, link.Recieve(default));
            await AssertFrame(FrameA, link.Recieve(default));

            // Shortened so the wait on the silent connection fails quickly with Timeout.
            link.Timeout = 100;
            var silent = await link.Recieve(default);
            Assert.False(silent.IsOk);
            Assert.Equal(LinkLevelError.Timeout, silent.Error);

            link.Close();
            Assert.False(link.IsOpen);
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public async Task DlmsTcp_OpenWithoutListener_ReturnsFalse()
    {
        // The listener is started and stopped only to get a port with nothing behind it, so the
        // connect attempt is refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var link = new DlmsTcp("127.0.0.1", port) { Timeout = 2000 };

        Assert.False(await link.Open());
        Assert.False(link.IsOpen);
    }

    private static int FreePort()
    {
        // Same reserve-and-release step, giving DlmsServerTcp a port to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public async Task DlmsServerTcp_UsesTheConnectionOfTheMeterThatDialsIn()
    {
        int port = FreePort();
        var link = new DlmsServerTcp(port) { Timeout = 2000 };
        bool connected = false;
        link.OnClientConnected += () => connected = true;

        // Before any meter has dialled in, Open returns false because the server link has no
        // connection to use.
        Assert.False(await link.Open());
        // Starts accepting in the background. The returned task is awaited after the client
        // connects, and by then OnClientConnected has fired.
        var waiting = link.StartWaitConnection();

        using var meter = new TcpClient();
        await meter.ConnectAsync(IPAddress.Loopback, port);
        await waiting.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.True(connected);
        Assert.True(await link.Open());

        var stream = meter.GetStream();
        await stream.WriteAsync(FrameA);
        await AssertFrame(FrameA, link.Recieve(default));

        await link.Send(FrameB);
        var sent = new byte[FrameB.Length];
        await stream.ReadExactlyAsync(sent);
        Assert.Equal(FrameB, sent);

        link.Close();
        // After Close, Open returns false again, so the closed connection is not reused.
        Assert.False(await link.Open());
    }

    [Fact]
    public async Task DlmsServerTcp_StopWaitConnection_EndsTheWaitWithoutEvent()
    {
        var link = new DlmsServerTcp(FreePort());
        bool connected = false;
        link.OnClientConnected += () => connected = true;

        var waiting = link.StartWaitConnection();
        // StopWaitConnection must end the pending wait, or WaitAsync throws after 5 s, and it must
        // not raise OnClientConnected.
        link.StopWaitConnection();
        await waiting.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.False(connected);
        Assert.False(await link.Open());
    }
}
