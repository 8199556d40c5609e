// Stand-in for an electricity meter (a device): the HDLC server side of one link.
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.Extensions;

namespace MeterSimulator;

/// <summary>
/// Answers SNRM and DISC with UA, keeps the I-frame counters, splits long replies into segments sent
/// one per RR, and hands every APDU to the association. Pushed notifications go out as UI frames
/// between requests.
/// </summary>
internal class HdlcServer
{
    private const byte UA = 0x73;
    private const byte DM = 0x1F;
    private const byte UI = 0x13;
    private static readonly byte[] LlcResponse = { 0xE6, 0xE7, 0x00 };

    private readonly MeterLink _link;
    private readonly Meter _meter;
    private readonly Association _association;
    private readonly Queue<byte[]> _segments = new();
    private HdlcAddress _client = new(0x10, 1);
    private HdlcAddress _server = new(1, 1);
    private bool _linkUp;
    private byte _sendNumber;
    private byte _recieveNumber;
    private int _maxInfo = 128;
    private DateTime _nextPush;

    public HdlcServer(MeterLink link, Meter meter)
    {
        _link = link;
        _meter = meter;
        _association = new Association(meter);
        _link.CallChanged += () => _linkUp = false;
        _nextPush = DateTime.Now.AddSeconds(meter.Options.PushPeriod);
    }

    public async Task Run(CancellationToken token)
    {
        while (!token.IsCancellationRequested && _link.IsOpen)
        {
            var recieved = await _link.Next(500, token);
            if (recieved.IsOk)
            {
                await HandleFrame(recieved.Data);
            }
            await PushIfDue();
        }
    }

    private async Task HandleFrame(List<byte> data)
    {
        HdlcFrame frame;
        try
        {
            frame = new HdlcFrame(data);
        }
        catch (Exception)
        {
            return;
        }
        // A meter drops frames with a wrong checksum; the client then times out.
        if (!frame.IsAllCrcOk)
            return;

        _client = frame.Header.SourceAddress;
        _server = frame.Header.DestinationAddress;
        var control = frame.Header.Control;
        switch (control.Command)
        {
            case HdlcCommand.SNRM:
                _linkUp = true;
                _sendNumber = 0;
                _recieveNumber = 0;
                _segments.Clear();
                _association.Release();
                await SendFrame(UA, Negotiate(frame.Information));
                break;
            case HdlcCommand.DISC:
                await SendFrame(_linkUp ? UA : DM, new List<byte>());
                _linkUp = false;
                _association.Release();
                break;
            case HdlcCommand.RR:
                if (_linkUp && _segments.Count > 0)
                    await SendSegment();
                break;
            case HdlcCommand.I:
                if (!_linkUp)
                {
                    await SendFrame(DM, new List<byte>());
                    return;
                }
                _recieveNumber = (byte)((control.SendNumber!.Value + 1) % 8);
                var apdu = frame.Information;
                if (apdu.Count >= 3 && apdu[0] == 0xE6 && apdu[1] == 0xE6 && apdu[2] == 0x00)
                    apdu.RemoveRange(0, 3);
                var reply = _association.Handle(apdu.ToArray());
                if (reply != null)
                    await SendInformation(reply);
                break;
        }
    }

    /// <summary>
    /// Takes the client's proposal (05 transmit, 06 receive) and answers from the meter's side: it
    /// sends at most what the client receives, and receives what the client sends.
    /// </summary>
    private List<byte> Negotiate(List<byte> info)
    {
        ushort clientTransmit = 128, clientRecieve = 128;
        if (info.Count > 3)
        {
            info.RemoveRange(0, 3);
            while (info.Count >= 2)
            {
                var id = info.Pop();
                var size = info.Pop();
                uint value = 0;
                for (int i = 0; i < size && info.Count > 0; i++)
                    value = (value << 8) | info.Pop();
                if (id == 0x05) clientTransmit = (ushort)value;
                if (id == 0x06) clientRecieve = (ushort)value;
            }
        }
        _maxInfo = clientRecieve;

        var parameters = new List<byte>();
        AddParameter(parameters, 0x05, clientRecieve);
        AddParameter(parameters, 0x06, clientTransmit);
        parameters.AddRange(new byte[] { 0x07, 0x04, 0, 0, 0, 1, 0x08, 0x04, 0, 0, 0, 1 });
        var result = new List<byte> { 0x81, 0x80, (byte)parameters.Count };
        result.AddRange(parameters);
        return result;
    }

    private static void AddParameter(List<byte> data, byte id, ushort value)
    {
        data.Add(id);
        if (value <= 0xFF)
        {
            data.Add(1);
            data.Add((byte)value);
        }
        else
        {
            data.Add(2);
            data.Add((byte)(value >> 8));
            data.Add((byte)value);
        }
    }

    private async Task SendInformation(byte[] apdu)
    {
        _segments.Clear();
        foreach (var chunk in LlcResponse.Concat(apdu).Chunk(_maxInfo))
            _segments.Enqueue(chunk);
        await SendSegment();
    }

    private async Task SendSegment()
    {
        var chunk = _segments.Dequeue();
        byte control = (byte)((_recieveNumber << 5) | 0x10 | (_sendNumber << 1));
        _sendNumber = (byte)((_sendNumber + 1) % 8);
        await SendFrame(control, chunk.ToList(), _segments.Count > 0);
    }

    /// <summary>
    /// Sends a pushed APDU in UI frames, segmented without waiting for RR.
    /// </summary>
    private async Task SendUnnumbered(byte[] apdu)
    {
        var chunks = LlcResponse.Concat(apdu).Chunk(_maxInfo).ToList();
        for (int i = 0; i < chunks.Count; i++)
            await SendFrame(UI, chunks[i].ToList(), i < chunks.Count - 1);
    }

    private async Task PushIfDue()
    {
        bool periodic = _meter.Options.PushPeriod > 0 && DateTime.Now >= _nextPush;
        if (!_linkUp || _segments.Count > 0 || !(periodic || _meter.PushRequested))
            return;
        _meter.PushRequested = false;
        _nextPush = DateTime.Now.AddSeconds(_meter.Options.PushPeriod);
        await SendUnnumbered(_meter.Store.BuildNotification(_server.Address));
    }

    /// <summary>
    /// Flag, format with length, client address, server address, control, HCS, then information and
    /// FCS when there is information, flag.
    /// </summary>
    private async Task SendFrame(byte control, List<byte> information, bool segmented = false)
    {
        var destination = _client.Build();
        var source = _server.Build();
        int length = 2 + destination.Length + source.Length + 1 + 2 + (information.Count > 0 ? information.Count + 2 : 0);
        var frame = new List<byte> { (byte)(0xA0 | (segmented ? 0x08 : 0) | (length >> 8)), (byte)length };
        frame.AddRange(destination);
        frame.AddRange(source);
        frame.Add(control);
        AddCrc(frame);
        if (information.Count > 0)
        {
            frame.AddRange(information);
            AddCrc(frame);
        }
        frame.Insert(0, 0x7E);
        frame.Add(0x7E);
        await _link.Send(frame.ToArray());
    }

    /// <summary>
    /// HdlcCrcCalculator returns the FCS byte-swapped, so its high byte is the one sent first.
    /// </summary>
    private static void AddCrc(List<byte> frame)
    {
        var crc = HdlcCrcCalculator.CalculateCRC(frame.ToArray());
        frame.Add((byte)(crc >> 8));
        frame.Add((byte)crc);
    }
}
