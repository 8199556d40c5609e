namespace Dlms.Client.LinkInterface;

/// <summary>
/// Common part of the links: splits the received byte stream into complete HDLC frames and hands
/// them out one per receive call.
/// </summary>
public abstract class BaseDlmsLinkInterface
{
    private const byte FrameFlag = 0x7E;

    /// <summary>
    /// Guards _dataBuffer.
    /// </summary>
    protected readonly object _bufferSync = new object();

    /// <summary>
    /// Received bytes not yet split into frames.
    /// </summary>
    protected readonly List<byte> _dataBuffer = new List<byte>();

    /// <summary>
    /// Guards _recivedFrames.
    /// </summary>
    protected readonly object _reciverSync = new object();

    /// <summary>
    /// Complete frames, each with its opening and closing flag.
    /// </summary>
    protected readonly Queue<List<byte>> _recivedFrames = new Queue<List<byte>>();

    // Released for every queued frame; a waiter always rechecks the queue, so extra counts are harmless.
    private readonly SemaphoreSlim _frameSignal = new SemaphoreSlim(0);

    /// <summary>
    /// Moves every complete frame from _dataBuffer to _recivedFrames. Call under _bufferSync after
    /// appending bytes.
    /// </summary>
    protected void HandleRecivedData()
    {
        while (true)
        {
            // Bytes before the first flag belong to no frame.
            int start = _dataBuffer.IndexOf(FrameFlag);
            if (start < 0)
            {
                _dataBuffer.Clear();
                return;
            }
            _dataBuffer.RemoveRange(0, start);

            if (_dataBuffer.Count < 3)
            {
                return;
            }

            // A flag not followed by a type 3 format byte (0xAx) is a closing flag or fill;
            // the search restarts after it.
            if ((_dataBuffer[1] & 0xF0) != 0xA0)
            {
                _dataBuffer.RemoveAt(0);
                continue;
            }

            // 11-bit length = bytes between the flags.
            int length = ((_dataBuffer[1] & 0x07) << 8) | _dataBuffer[2];
            if (_dataBuffer.Count < length + 2)
            {
                return;
            }

            if (_dataBuffer[length + 1] != FrameFlag)
            {
                _dataBuffer.RemoveAt(0);
                continue;
            }

            var frame = _dataBuffer.GetRange(0, length + 2);
            // The closing flag stays in the buffer: when two frames share one flag it opens the
            // next frame, otherwise it is dropped on the next pass.
            _dataBuffer.RemoveRange(0, length + 1);

            lock (_reciverSync)
            {
                _recivedFrames.Enqueue(frame);
            }
            _frameSignal.Release();
        }
    }

    /// <summary>
    /// Appends received bytes and splits them into frames.
    /// </summary>
    protected void AddRecivedData(byte[] data, int count)
    {
        lock (_bufferSync)
        {
            _dataBuffer.AddRange(data.Take(count));
            HandleRecivedData();
        }
    }

    /// <summary>
    /// Drops buffered bytes and frames, so nothing from an earlier connection is taken as a reply.
    /// </summary>
    protected void ClearRecivedData()
    {
        lock (_bufferSync)
        {
            _dataBuffer.Clear();
            lock (_reciverSync)
            {
                _recivedFrames.Clear();
            }
        }
    }

    /// <summary>
    /// Returns the next queued frame, waiting up to timeout ms for one.
    /// </summary>
    protected async Task<LinkLevelRecivedData> WaitRecivedFrame(int timeout, CancellationToken token)
    {
        long deadline = Environment.TickCount64 + timeout;

        while (true)
        {
            lock (_reciverSync)
            {
                if (_recivedFrames.Count > 0)
                {
                    return new LinkLevelRecivedData(_recivedFrames.Dequeue());
                }
            }

            long left = deadline - Environment.TickCount64;
            if (left <= 0)
            {
                return new LinkLevelRecivedData(LinkLevelError.Timeout, $"No frame within {timeout} ms");
            }

            try
            {
                await _frameSignal.WaitAsync((int)left, token);
            }
            catch (OperationCanceledException)
            {
                return new LinkLevelRecivedData(LinkLevelError.Canceled, "Canceled");
            }
        }
    }

    /// <summary>
    /// Reads the stream into the frame splitter until it ends, fails or the token is canceled.
    /// </summary>
    protected async Task ReadStream(Stream stream, CancellationToken token)
    {
        var buffer = new byte[4096];
        try
        {
            while (true)
            {
                int count = await stream.ReadAsync(buffer, token);
                if (count == 0 || token.IsCancellationRequested)
                {
                    return;
                }
                AddRecivedData(buffer, count);
            }
        }
        catch (Exception)
        {
            // The connection is gone (closed here or by the peer); IsOpen reports it.
        }
    }
}
