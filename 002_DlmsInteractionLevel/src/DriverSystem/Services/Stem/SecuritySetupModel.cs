using Dlms.Client.Common.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

/// <summary>
/// Attributes 2 to 5 of the security setup of the current association.
/// </summary>
public record SecuritySetupModel(SecurityPolicy SecurityPolicy, SecuritySuite SecuritySuite, string ClientSystemTitle, string ServerSystemTitle);
