/*
 * Names the acse-service-user diagnostic codes an AARE can carry next to its association result;
 * the byte base type lets a received diagnostic byte be cast straight to a member.
 */
namespace Dlms.Client.DlmsCommands.Aarq;

/// <summary>
/// Acse-service-user values of the AARE result-source-diagnostic.
/// </summary>
public enum SourceDiagnostic : byte
{
    /// <summary>
    /// Zero is the value reported when no diagnostic is given.
    /// </summary>
    None = 0,
    NoReasonGiven = 1,
    ApplicationContextNameNotSupported = 2,
    CallingApTitleNotRecognized = 3,
    CallingApInvocationIdentifierNotRecognized = 4,
    CallingAeQualifierNotRecognized = 5,
    CallingAeInvocationIdentifierNotRecognized = 6,
    CalledApTitleNotRecognized = 7,
    CalledApInvocationIdentifierNotRecognized = 8,
    CalledAeQualifierNotRecognized = 9,
    CalledAeInvocationIdentifierNotRecognized = 10,
    AuthenticationMechanismNameNotRecognised = 11,
    AuthenticationMechanismNameRequired = 12,
    AuthenticationFailure = 13,
    AuthenticationRequired = 14,
}
