// Stand-in for an electricity meter (a device): the application association (AARQ/AARE, HLS,
// ciphering) and the GET/SET/ACTION services.
using Dlms.Client;
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.Common.Security;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.DlmsCommands;
using Dlms.Client.DlmsCommands.Aarq;
using Dlms.Client.Extensions;
using System.Text;

namespace MeterSimulator;

/// <summary>
/// One association on one link. Accepts None; Low with the low password; High, HighGMAC and
/// HighCMAC after pass 3/4 (High with the high password, GMAC with the AES keys, CMAC with the
/// Kuznyechik keys). Wrong secrets refuse the association. Ciphers the APDUs when the client asks
/// for the ciphered context.
/// </summary>
internal class Association
{
    /// <summary>
    /// Largest APDU sent at once; longer GET replies go block by block.
    /// </summary>
    private const int MaxPdu = 512;

    private const byte LnContext = 0x01;
    private const byte LnCipheredContext = 0x03;

    private static readonly Conformance Supported = Conformance.BlockTransferWithGetOrRead |
        Conformance.BlockTransferWithSetOrWrite | Conformance.DataNotification | Conformance.Get |
        Conformance.Set | Conformance.SelectiveAccess | Conformance.Action;

    private readonly Meter _meter;
    private bool _accepted;
    private bool _authenticated;
    private byte[] _ctoS = Array.Empty<byte>();
    private byte[] _stoC = Array.Empty<byte>();
    private DlmsCiphering? _cipher;
    private DlmsSession? _helper;
    private int _clientMaxPdu = MaxPdu;
    private Queue<byte[]>? _getBlocks;
    private uint _getBlockNumber;
    private List<byte>? _setData;
    private (ushort ClassId, string Obis, byte Attribute) _setTarget;

    public Association(Meter meter)
    {
        _meter = meter;
    }

    public SecurityMechanism Mechanism { get; private set; }

    /// <summary>
    /// The client's system title from the AARQ, empty when it sent none.
    /// </summary>
    public byte[] ClientTitle { get; private set; } = Array.Empty<byte>();

    public void Release()
    {
        _accepted = false;
        _authenticated = false;
        _cipher = null;
        _helper = null;
        _getBlocks = null;
        _setData = null;
        Mechanism = SecurityMechanism.None;
        ClientTitle = Array.Empty<byte>();
    }

    /// <summary>
    /// Returns the reply APDU, or null when the request gets no answer.
    /// </summary>
    public byte[]? Handle(byte[] apdu)
    {
        try
        {
            switch (apdu[0])
            {
                case (byte)CommandTag.Aarq:
                    return Aarq(apdu);
                case (byte)CommandTag.GetRequest:
                case (byte)CommandTag.SetRequest:
                case (byte)CommandTag.ActionRequest:
                    return Service(apdu);
                case (byte)CommandTag.GloGetRequest:
                case (byte)CommandTag.GloSetRequest:
                case (byte)CommandTag.GloMethodRequest:
                    if (_cipher == null)
                        return null;
                    var plain = _cipher.Decrypt(ClientTitle, apdu.Skip(1).ToList(), (CommandTag)apdu[0]);
                    var reply = Service(plain);
                    // Each glo response tag is its plain tag + 8 (C4 → CC, C5 → CD, C7 → CF).
                    return Encrypt((byte)(reply[0] + 8), reply);
                default:
                    return null;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Request {Convert.ToHexString(apdu.Take(16).ToArray())}… not served: {ex.Message}");
            return null;
        }
    }

    private byte[] Aarq(byte[] apdu)
    {
        Release();
        var data = apdu.ToList();
        data.Pop();
        data.Pop();
        byte context = 0;
        byte[] auth = Array.Empty<byte>();
        byte[] user = Array.Empty<byte>();
        // Each AARQ element is read with a one-byte length, so only short-form BER lengths are
        // understood. BER writes lengths of 128 or more in long form, and an element that long is
        // misread here.
        while (data.Count > 1)
        {
            var tag = data.Pop();
            var value = data.Pop(data.Pop());
            switch (tag)
            {
                case 0xA1: context = value[^1]; break;
                case 0xA6: ClientTitle = value.Skip(2).ToArray(); break;
                case 0x8B: Mechanism = (SecurityMechanism)value[^1]; break;
                case 0xAC: auth = value.Skip(2).ToArray(); break;
                case 0xBE: user = value.Skip(2).ToArray(); break;
            }
        }

        if (context != LnContext && context != LnCipheredContext)
            return Refuse(LnContext, SourceDiagnostic.ApplicationContextNameNotSupported);

        // The security byte of a glo-initiate-request names the suite and protection the client
        // wants; without one, the mechanism decides the suite.
        bool gloInitiate = user.Length > 3 && user[0] == (byte)CommandTag.GloInitiateRequest;
        var security = gloInitiate ? (SecurityType)(user[2] & 0x30) : SecurityType.AuthenticationEncryption;
        var suite = gloInitiate ? (SecuritySuite)(user[2] & 0x03)
            : Mechanism == SecurityMechanism.HighCMAC ? SecuritySuite.KuznCtrCMAC : SecuritySuite.AesGcm128;
        if (gloInitiate || context == LnCipheredContext || Mechanism is SecurityMechanism.HighGMAC or SecurityMechanism.HighCMAC)
        {
            _cipher = CreateCipher(suite, security);
            _helper = new DlmsSession(Mechanism, null!, _cipher, new HdlcAddress(1, 1), new HdlcAddress(1, 1));
        }

        if (gloInitiate)
        {
            try
            {
                user = _cipher!.Decrypt(ClientTitle, user.Skip(1).ToList(), CommandTag.GloInitiateRequest);
            }
            catch (Exception)
            {
                // Wrong keys: the tag does not match.
                return Refuse(context, SourceDiagnostic.NoReasonGiven);
            }
        }
        _clientMaxPdu = ParseInitiateRequest(user, out var proposed);

        var diagnostic = SourceDiagnostic.None;
        switch (Mechanism)
        {
            case SecurityMechanism.None:
                break;
            case SecurityMechanism.Low:
                if (Encoding.ASCII.GetString(auth) != _meter.Options.LowPassword)
                    return Refuse(context, SourceDiagnostic.AuthenticationFailure);
                break;
            case SecurityMechanism.High:
            case SecurityMechanism.HighGMAC:
            case SecurityMechanism.HighCMAC:
                if (Mechanism != SecurityMechanism.High && ClientTitle.Length != 8)
                    return Refuse(context, SourceDiagnostic.CallingApTitleNotRecognized);
                _ctoS = auth;
                _stoC = SecureHelper.GenerateChallenge();
                diagnostic = SourceDiagnostic.AuthenticationRequired;
                break;
            default:
                return Refuse(context, SourceDiagnostic.AuthenticationMechanismNameNotRecognised);
        }

        _accepted = true;
        _authenticated = Mechanism < SecurityMechanism.High;
        if (context != LnCipheredContext)
            _cipher = null;

        var conformance = (int)(proposed & Supported);
        var initiate = new List<byte> { (byte)CommandTag.InitiateResponse, 0x00, InitiateRequest.DlmsVersion, 0x5F, 0x1F, 0x04, 0x00,
            (byte)(conformance >> 16), (byte)(conformance >> 8), (byte)conformance, MaxPdu >> 8, MaxPdu & 0xFF, 0x00, 0x07 };
        var userInformation = _cipher != null
            ? Encrypt((byte)CommandTag.GloInitiateResponse, initiate.ToArray())
            : initiate.ToArray();

        Console.WriteLine($"Association {Mechanism}{(_cipher != null ? " ciphered" : "")} accepted");
        return Aare(context, AareResult.Accepted, diagnostic, userInformation);
    }

    /// <summary>
    /// Reads the InitiateRequest: tag 01, dedicated key (optional), response-allowed, quality of
    /// service (optional), version, conformance block, client max receive PDU size.
    /// </summary>
    private static int ParseInitiateRequest(byte[] user, out Conformance proposed)
    {
        var data = user.ToList();
        if (data.Pop() != (byte)CommandTag.InitiateRequest)
            throw new InvalidDataException("No initiate request");
        if (data.Pop() != 0)
            data.Pop(data.Pop());
        data.Pop();
        if (data.Pop() != 0)
            data.Pop();
        data.Pop();
        data.Pop(4);
        var bits = data.Pop(3);
        proposed = (Conformance)((bits[0] << 16) | (bits[1] << 8) | bits[2]);
        var maxPdu = data.PopUInt16();
        return maxPdu == 0 ? 0xFFFF : maxPdu;
    }

    private byte[] Refuse(byte context, SourceDiagnostic diagnostic)
    {
        Console.WriteLine($"Association {Mechanism} refused: {diagnostic}");
        var mechanism = Mechanism;
        Release();
        Mechanism = mechanism;
        return Aare(context, AareResult.RejectedPermanent, diagnostic, null);
    }

    /// <summary>
    /// Every element has a one-byte length and the whole AARE stays below 128 bytes, as 001's parser
    /// requires.
    /// </summary>
    private byte[] Aare(byte context, AareResult result, SourceDiagnostic diagnostic, byte[]? userInformation)
    {
        var body = new List<byte>();
        body.AddRange(BerHelper.Create(0xA1, BerHelper.Create(0x06, new byte[] { 0x60, 0x85, 0x74, 0x05, 0x08, 0x01, context })));
        body.AddRange(BerHelper.Create(0xA2, BerHelper.Create(0x02, new[] { (byte)result })));
        body.AddRange(BerHelper.Create(0xA3, BerHelper.Create(0xA1, BerHelper.Create(0x02, new[] { (byte)diagnostic }))));
        if (result == AareResult.Accepted)
        {
            if (_cipher != null || Mechanism >= SecurityMechanism.High)
                body.AddRange(BerHelper.Create(0xA4, BerHelper.Create(0x04, _meter.Options.SystemTitle)));
            if (Mechanism != SecurityMechanism.None)
            {
                body.AddRange(BerHelper.Create(0x88, new byte[] { 0x07, 0x80 }));
                body.AddRange(BerHelper.Create(0x89, new byte[] { 0x60, 0x85, 0x74, 0x05, 0x08, 0x02, (byte)Mechanism }));
            }
            if (Mechanism >= SecurityMechanism.High)
                body.AddRange(BerHelper.Create(0xAA, BerHelper.Create(0x80, _stoC)));
            body.AddRange(BerHelper.Create(0xBE, BerHelper.Create(0x04, userInformation!)));
        }
        var aare = new List<byte> { (byte)CommandTag.Aare, (byte)body.Count };
        aare.AddRange(body);
        return aare.ToArray();
    }

    private DlmsCiphering CreateCipher(SecuritySuite suite, SecurityType security)
    {
        var o = _meter.Options;
        if (suite == SecuritySuite.KuznCtrCMAC)
        {
            return new DlmsCiphering(0, o.SystemTitle, o.KuznKey.Take(32).ToArray(), o.KuznKey.Skip(32).ToArray(),
                security, suite, new KuznChippering());
        }
        return new DlmsCiphering(0, o.SystemTitle, o.AesKey, o.AesAuthKey, security, SecuritySuite.AesGcm128, new AesChippering());
    }

    /// <summary>
    /// The meter's invocation counter runs on across associations.
    /// </summary>
    private byte[] Encrypt(byte tag, byte[] plain)
    {
        _cipher!.InvocationCounter = _meter.InvocationCounter;
        var result = _cipher.Encrypt(tag, _meter.Options.SystemTitle, plain);
        _meter.InvocationCounter = _cipher.InvocationCounter;
        return result;
    }

    private byte[] Service(byte[] apdu)
    {
        var data = apdu.ToList();
        var tag = data.Pop();
        var type = data.Pop();
        var invoke = data.Pop();
        if (tag == (byte)CommandTag.ActionRequest && type == (byte)CommandSubType.Normal && IsHls(data))
            return Hls(invoke, data);

        // Until pass 3/4 has succeeded, an HLS association serves nothing else.
        bool allowed = _accepted && _authenticated;
        return tag switch
        {
            (byte)CommandTag.GetRequest => allowed ? Get(type, invoke, data) : GetError(invoke, ErrorCode.ReadWriteDenied),
            (byte)CommandTag.SetRequest => allowed ? Set(type, invoke, data) : new byte[] { (byte)CommandTag.SetResponse, (byte)CommandSubType.Normal, invoke, (byte)ErrorCode.ReadWriteDenied },
            _ => allowed ? Action(invoke, data) : ActionResult(invoke, ErrorCode.ReadWriteDenied, null),
        };
    }

    private static bool IsHls(List<byte> data) =>
        data.Count > 9 && data.Take(10).SequenceEqual(new byte[] { 0, 15, 0, 0, 40, 0, 0, 255, 1, 1 });

    /// <summary>
    /// Pass 3: checks f(StoC) from the client; pass 4: answers f(CtoS), computed with 001's
    /// SecureHelper as the client computes its own.
    /// </summary>
    private byte[] Hls(byte invoke, List<byte> data)
    {
        data.RemoveRange(0, 10);
        var value = (byte[])new ApduObject(data).Value!;
        if (!_accepted || Mechanism < SecurityMechanism.High)
            return ActionResult(invoke, ErrorCode.ReadWriteDenied, null);

        var title = _meter.Options.SystemTitle;
        var password = Encoding.ASCII.GetBytes(_meter.Options.HighPassword);
        uint clientCounter = value.Length >= 5 ? (uint)((value[1] << 24) | (value[2] << 16) | (value[3] << 8) | value[4]) : 0;
        byte[] expected, reply;
        switch (Mechanism)
        {
            case SecurityMechanism.High:
                expected = SecureHelper.Secure(SecurityMechanism.High, 0, _stoC, password, _helper!);
                reply = SecureHelper.Secure(SecurityMechanism.High, 0, _ctoS, password, _helper!);
                break;
            case SecurityMechanism.HighGMAC:
                expected = SecureHelper.Secure(Mechanism, clientCounter, _stoC, ClientTitle, _helper!);
                reply = SecureHelper.Secure(Mechanism, _meter.InvocationCounter++, _ctoS, title, _helper!);
                break;
            default:
                expected = SecureHelper.Secure(Mechanism, clientCounter, _stoC.Concat(_ctoS).ToArray(), ClientTitle, _helper!);
                reply = SecureHelper.Secure(Mechanism, _meter.InvocationCounter++, _ctoS.Concat(_stoC).ToArray(), title, _helper!);
                break;
        }

        if (!expected.SequenceEqual(value))
        {
            Console.WriteLine($"Association {Mechanism}: wrong secret in pass 3");
            return ActionResult(invoke, ErrorCode.ReadWriteDenied, null);
        }
        _authenticated = true;
        return ActionResult(invoke, ErrorCode.Ok, new ApduObject(DlmsDataType.OctetString, reply));
    }

    private byte[] Get(byte type, byte invoke, List<byte> data)
    {
        if (type == (byte)CommandSubType.NextDataBlock)
        {
            var number = data.PopUInt32();
            if (_getBlocks == null || _getBlocks.Count == 0 || number != _getBlockNumber)
                return GetError(invoke, ErrorCode.NoLongGetInProgress);
            return NextBlock(invoke);
        }

        var (classId, obis, attribute) = Descriptor(data);
        byte selector = 0;
        ApduObject? parameters = null;
        if (data.Count > 0 && data.Pop() == 1)
        {
            selector = data.Pop();
            parameters = new ApduObject(data);
        }
        var (error, value) = _meter.Store.Get(classId, obis, attribute, selector, parameters);
        if (error != ErrorCode.Ok)
            return GetError(invoke, error);

        var encoded = value!.GetData();
        int limit = Math.Max(64, Math.Min(MaxPdu, _clientMaxPdu) - 32);
        if (encoded.Count <= limit)
            return new byte[] { (byte)CommandTag.GetResponse, (byte)CommandSubType.Normal, invoke, 0 }.Concat(encoded).ToArray();

        _getBlocks = new Queue<byte[]>(encoded.Chunk(limit));
        _getBlockNumber = 0;
        return NextBlock(invoke);
    }

    /// <summary>
    /// Get-Response-With-Datablock: last flag, block number, raw-data choice, length, bytes.
    /// </summary>
    private byte[] NextBlock(byte invoke)
    {
        var block = _getBlocks!.Dequeue();
        _getBlockNumber++;
        var reply = new List<byte> { (byte)CommandTag.GetResponse, (byte)CommandSubType.NextDataBlock, invoke, _getBlocks.Count == 0 ? (byte)1 : (byte)0 };
        reply.AddUint32ValueWithoutSize(_getBlockNumber);
        reply.Add(0);
        HdlcDataHelper.AddLength(reply, block.Length);
        reply.AddRange(block);
        return reply.ToArray();
    }

    private static byte[] GetError(byte invoke, ErrorCode error) =>
        new byte[] { (byte)CommandTag.GetResponse, (byte)CommandSubType.Normal, invoke, 1, (byte)error };

    /// <summary>
    /// Set normal (1), with first data block (2) and with data block (3); blocks are joined and
    /// stored when the last one arrives.
    /// </summary>
    private byte[] Set(byte type, byte invoke, List<byte> data)
    {
        if (type == (byte)CommandSubType.Normal)
        {
            var (classId, obis, attribute) = Descriptor(data);
            data.Pop();
            var result = _meter.Store.Set(classId, obis, attribute, new ApduObject(data));
            return new byte[] { (byte)CommandTag.SetResponse, (byte)CommandSubType.Normal, invoke, (byte)result };
        }

        if (type == 2)
        {
            var (classId, obis, attribute) = Descriptor(data);
            data.Pop();
            _setTarget = (classId, obis, attribute);
            _setData = new List<byte>();
        }
        bool last = data.Pop() != 0;
        // The block number is read but never compared with the one expected, so blocks are joined
        // in the order they arrive. A DLMS server as the standard describes it checks the number
        // and ends the long set with an error when it does not match.
        var number = data.PopUInt32();
        if (_setData == null)
            return new byte[] { (byte)CommandTag.SetResponse, (byte)CommandSubType.Normal, invoke, (byte)ErrorCode.NoLongSetInProgress };
        _setData.AddRange(data.Pop(data.GetObjectCount()));

        var reply = new List<byte> { (byte)CommandTag.SetResponse };
        if (!last)
        {
            reply.AddRange(new byte[] { 2, invoke });
        }
        else
        {
            ErrorCode result;
            try
            {
                result = _meter.Store.Set(_setTarget.ClassId, _setTarget.Obis, _setTarget.Attribute, new ApduObject(_setData));
            }
            catch (Exception)
            {
                result = ErrorCode.TypeUnmatched;
            }
            _setData = null;
            reply.AddRange(new byte[] { 3, invoke, (byte)result });
        }
        reply.AddUint32ValueWithoutSize(number);
        return reply.ToArray();
    }

    private byte[] Action(byte invoke, List<byte> data)
    {
        var (classId, obis, method) = Descriptor(data);
        ApduObject? parameter = data.Count > 0 && data.Pop() == 1 ? new ApduObject(data) : null;
        var (error, value) = _meter.Store.Action(classId, obis, method, parameter, this);
        return ActionResult(invoke, error, value);
    }

    /// <summary>
    /// Action-Response-Normal: result, then 00, or 01 00 and the returned Data.
    /// </summary>
    private static byte[] ActionResult(byte invoke, ErrorCode error, ApduObject? value)
    {
        var reply = new List<byte> { (byte)CommandTag.ActionResponse, (byte)CommandSubType.Normal, invoke, (byte)error };
        if (value == null)
        {
            reply.Add(0);
        }
        else
        {
            reply.Add(1);
            reply.Add(0);
            reply.AddRange(value.GetData());
        }
        return reply.ToArray();
    }

    /// <summary>
    /// Class id (2 bytes), logical name (6), attribute or method id (1).
    /// </summary>
    private static (ushort ClassId, string Obis, byte Index) Descriptor(List<byte> data)
    {
        var classId = data.PopUInt16();
        var obis = data.Pop(6).ParseObis();
        return (classId, obis, data.Pop());
    }
}
