/*
 * Parses a received association response by looking at the first remaining byte and handing the
 * list to the element class whose tag matches. Each of those constructors consumes its own tag,
 * length and content from the same list. Parsed parts are kept as properties. The called
 * invocation element instead writes its title into the shared session, where later ciphered
 * responses read it for decryption. Elements with unknown tags are skipped using their length
 * byte.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{ 
    public class AareResponse : IDlmsResponse
    {
        public ApplicationContextName ContextName { get; private set; }
        public AssociationResult AssociationResult { get; private set; }
        public SourceDiagnosticResult SourceDiagnosticResult {get; private set; }
        public SecurityMechanismName SecurityMechanismName { get; private set; }
        public RespondingAuthenticationValue RespondingAuthentication { get; private set; }
        public UserInformationResponse UserInformation { get; private set; }
        public ACSERequirements ACSERequirements { get; private set; }

        public AareResponse(IList<byte> data, DlmsSession session)
        {
            // Discards the first byte before the element walk begins.
            data.Pop();
            // The loop only advances because every branch removes bytes from data; a new branch
            // that only peeked at the list would spin forever.
            while (data.Count > 0)
            {
                var id = data.First();
                if (id == ApplicationContextName.ApplicationContextNameIdBerTag)
                {
                    ContextName = new ApplicationContextName(data);
                }
                else if (id == AssociationResult.Tag)
                {
                    AssociationResult = new AssociationResult(data);
                }
                else if (id == SourceDiagnosticResult.Tag)
                {
                    SourceDiagnosticResult = new SourceDiagnosticResult(data);
                }
                else if (id == Aarq.ACSERequirements.CallingAcseRequirementsId || id == Aarq.ACSERequirements.SenderAcseRequirementsId)
                {
                    ACSERequirements = new ACSERequirements(data);
                }
                else if (id == Aarq.SecurityMechanismName.SecurityMechanismId || id == Aarq.SecurityMechanismName.AeSecurityMechanismId)
                {
                    SecurityMechanismName = new SecurityMechanismName(data);
                }
                else if (id == RespondingAuthenticationValue.RespondingAuthenticationValueId)
                {
                    RespondingAuthentication = new RespondingAuthenticationValue(data);
                }
                else if (id == CalledApInvocationIdValue.CalledApInvocationId)
                {
                    var calledApInvocationIdValue = new CalledApInvocationIdValue(data);
                    // Stored on the session rather than on this object, because GloActionResponse
                    // and GloGetResponse decrypt with session.SourceSystemTitle, so this response
                    // must be parsed before any ciphered reply.
                    session.SourceSystemTitle = calledApInvocationIdValue.SourceSystemTitle;
                }
                else if (id == Aarq.UserInformationResponse.UserInforamtionTag)
                {
                    UserInformation = new UserInformationResponse(data, session);
                } else
                {
                    // Drops the tag, then reads the one-byte length and drops that many content
                    // bytes; for example 9C 02 11 22 is removed whole.
                    data.Pop();
                    data.Pop(data.Pop());
                }
            }
        }
    }
}
