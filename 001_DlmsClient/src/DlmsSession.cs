/*
 * Holds the state of one DLMS client association over HDLC: addresses, negotiated link limits,
 * security settings and the challenges used for authentication. The UA overload of UpdateSettings
 * copies the link parameters the meter returns, and the AARE overload records the association
 * result, conformance, PDU size, ciphering, referencing, system title and the server-to-client
 * challenge. CheckAuthentication then recomputes the expected reply with SecureHelper.Secure from
 * CtoSChallenge, StoC and a key chosen by mechanism, and sets IsAuthenticated. The AARE must
 * therefore be processed before CheckAuthentication so that StoC and SecurityMechanism hold the
 * meter's values. Disconnect clears the connection flags and the shared FrameCounter.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.Common.Security;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.Client.DlmsCommands.Aarq;
using Dlms.Client.DlmsCommands.Snrm;
using Dlms.Client.Extensions;
using System;
using System.Linq;
using System.Text;

namespace Dlms.Client;

public class DlmsSession
{
    /// <summary>
    /// The two 128 max-info defaults below are not used as initial values here; the instance
    /// properties start at 512, while the window sizes do start from these fields.
    /// </summary>
    public static readonly uint DefaultWindowSizeTransmit = 1;

    public static readonly uint DefaultWindowSizeRecieve = 1;

    public static readonly ushort DefaultMaxInfoTransmit = 128;

    public static readonly ushort DefaultMaxInfoRecieve = 128;

    private byte[]? _ctoSChallenge;

    private bool _isConnected;
    
    public event Action<bool>? ConnectionStateChanged;

    public bool IsConnected
    {
        get => _isConnected;
        // The event fires on every assignment, even when the value is unchanged, so each
        // ResetSession call raises it with false.
        set
        {
            _isConnected = value;

            ConnectionStateChanged?.Invoke(_isConnected);
        }
    }

    public bool AuthenticationRequired { get; private set; }

    public ReferncingType ReferncingType { get; set; }

    public byte[]? StoC { get; private set; }

    public byte[]? ClientSystemTitle { get; private set; }

    public byte[]? CtoSChallenge
    {
        get
        {
            // The challenge is generated on first read and reused afterwards; assigning null makes
            // the next read generate a fresh one.
            _ctoSChallenge ??= SecureHelper.GenerateChallenge();
            return _ctoSChallenge;
        }
        set => _ctoSChallenge = value;
    }

    public bool IsCiphering { get; set; }

    public Conformance? MeterConformance { get; set; }

    public bool IsAuthenticated { get; private set; }

    public byte[]? SourceSystemTitle { get; internal set; }

    public ushort MaxInfoTransmit { get; private set; } = 512;

    public ushort MaxInfoRecieve { get; private set; } = 512;

    public uint WindowSizeTransmit { get; private set; } = DefaultWindowSizeTransmit;

    public uint WindowSizeRecieve { get; private set; } = DefaultWindowSizeRecieve;

    public HdlcAddress SourceAddress { get; set; } = new(48, 1);

    public HdlcAddress TargetAddress { get; set; } = new(144, 2);

    public ushort MaxPduSize { get; set; } = 0xFFFF;

    public FrameCounter FrameCounter { get; } = new();

    public SecurityMechanism SecurityMechanism { get; private set; } = SecurityMechanism.High;

    public DlmsCiphering Cipher { get; private set; } = new DlmsCiphering(Encoding.ASCII.GetBytes("12345678"));

    public byte[] Password { get; set; } = Encoding.ASCII.GetBytes("12345");

    /// <summary>
    /// Always starts with the logical-name service set, whatever ReferncingType holds.
    /// </summary>
    public Conformance ProposedConformance { get; set; } = GetInitialConformance(true);

    public DlmsSession()
    {
    }

    public DlmsSession(SecurityMechanism securityMechanism, string password, HdlcAddress sourceAddress,
        HdlcAddress targetAddress)
    {
        SourceAddress = sourceAddress;
        TargetAddress = targetAddress;
        SecurityMechanism = securityMechanism;
        // A null password keeps the default bytes; otherwise the string is taken as ASCII.
        if (password != null)
            Password = Encoding.ASCII.GetBytes(password);
    }

    public DlmsSession(SecurityMechanism securityMechanism, string password, DlmsCiphering cipher,
        HdlcAddress sourceAddress, HdlcAddress targetAddress)
    {
        // This is only a starting value; processing an AARE overwrites IsCiphering from the
        // returned context name.
        IsCiphering = true;

        SourceAddress = sourceAddress;
        TargetAddress = targetAddress;
        SecurityMechanism = securityMechanism;
        Cipher = cipher;

        if (password != null)
            Password = Encoding.ASCII.GetBytes(password);
    }

    public void ResetSession()
    {
        IsConnected = false;
        IsAuthenticated = false;
    }

    private static Conformance GetInitialConformance(bool useLogicalNameReferencing)
    {
        if (useLogicalNameReferencing)
        {
            // Logical-name referencing proposes Get/Set/Action services with block transfer, while
            // short-name referencing proposes Read/Write variants.
            return Conformance.BlockTransferWithGetOrRead | Conformance.BlockTransferWithSetOrWrite |
                    Conformance.BlockTransferWithAction | Conformance.MultipleReferences |
                    Conformance.DataNotification | Conformance.Get | Conformance.Set | Conformance.SelectiveAccess |
                    Conformance.Action;
        }

        return Conformance.Read | Conformance.Write | Conformance.UnconfirmedWrite | Conformance.MultipleReferences |
                Conformance.InformationReport | Conformance.ParameterizedAccess;
    }

    public void UpdateSettings(UaResponse response)
    {
        MaxInfoTransmit = response.MaxInfoTransmit;
        MaxInfoRecieve = response.MaxInfoRecieve;
        WindowSizeRecieve = response.WindowSizeRecieve;
        WindowSizeTransmit = response.WindowSizeTransmit;
    }

    internal bool UpdateSettings(AareResponse aareResponse)
    {
        // On rejection only the connection flag changes; every other negotiated value keeps what
        // it held before.
        if (aareResponse.AssociationResult.Result != AareResult.Accepted)
        {
            IsConnected = false;
            return false;
        }

        IsConnected = true;

        // Any diagnostic other than AuthenticationRequired leaves this false.
        AuthenticationRequired = aareResponse.SourceDiagnosticResult.Value == SourceDiagnostic.AuthenticationRequired;

        MeterConformance = aareResponse.UserInformation.Response.Conformance;
        MaxPduSize = aareResponse.UserInformation.Response.MaxPduSize;

        // Without a context name the session falls back to no ciphering and logical-name
        // referencing.
        IsCiphering = aareResponse.ContextName?.IsCiphering == true;
        ReferncingType = aareResponse.ContextName?.ReferncingType ?? ReferncingType.Ln;

        // StoC stays null when the meter sends no responding authentication.
        StoC = aareResponse.RespondingAuthentication?.Challenge;

        ClientSystemTitle = aareResponse.ContextName.SystemTitle;

        // The mechanism is replaced only when the AARE names one, so the constructor's value
        // otherwise survives.
        if (aareResponse.SecurityMechanismName is not null)
            SecurityMechanism = aareResponse.SecurityMechanismName.SecurityMechanism;
        return true;
    }

    public void Disconnect()
    {
        ResetSession();
        FrameCounter.ResetCounters();
    }

    public bool CheckAuthentication(DlmsCommands.Action.ActionResponse response)
    {
        if (response.Error != ErrorCode.Ok)
        {
            IsAuthenticated = false;
            return false;
        }

        // A null response object fails this test, so the later casts can rely on the meter
        // returning an octet string on success.
        if (response.ResponseObject is null || response.ResponseObject.DataType != DlmsDataType.OctetString)
        {
            IsAuthenticated = false;
            return false;
        }

        byte[] password;
        uint frameCounter = 0;

        // For GMAC the key input is SourceSystemTitle, and the frame counter is read from the four
        // bytes after the leading byte of the reply.
        if (SecurityMechanism is SecurityMechanism.HighGMAC)
        {
            password = SourceSystemTitle;

            var value = ((byte[])response.ResponseObject!.Value).ToList();

            value.Pop(); // ba tagi
            frameCounter = value.PopUInt32();
        }
        else if (SecurityMechanism is SecurityMechanism.HighCMAC)
        {
            password = SourceSystemTitle;

            var value = ((byte[])response.ResponseObject!.Value).ToList();

            value.Pop(); // ba tagi
            frameCounter = value.PopUInt32();

            // CMAC secures CtoSChallenge followed by StoC and compares without the first byte of
            // either array, returning early so the shared check below is skipped.
            var encrypt = SecureHelper.Secure(SecurityMechanism, frameCounter,
                CtoSChallenge.Concat(StoC!).ToArray(), password, this).Skip(1).ToArray();

            IsAuthenticated =
                encrypt.SequenceEqual(((byte[])response.ResponseObject.Value).Skip(1).ToArray());
            return IsAuthenticated;
        }
        else
        {
            password = Password;
        }

        // GMAC and every other mechanism secure only CtoSChallenge and compare the whole reply;
        // outside GMAC the frame counter passed is 0.
        var enc = SecureHelper.Secure(SecurityMechanism, frameCounter, CtoSChallenge, password, this);

        IsAuthenticated = enc.SequenceEqual((byte[])response.ResponseObject.Value);
        return IsAuthenticated;
    }
}
