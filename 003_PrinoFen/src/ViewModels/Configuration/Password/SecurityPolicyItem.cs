namespace PrinoFen.ViewModels.Configuration.Password;

using Assets;

/// <summary>
/// Pairs a security policy with the title shown for it.
/// </summary>
public record SecurityPolicyItem(AvailableSecurityPolicy SecurityPolicy, string Title)
{
    public SecurityPolicyItem(AvailableSecurityPolicy securityPolicy)
        : this(securityPolicy, GetTitle(securityPolicy))
    { }

    /// <summary>
    /// Values outside the four known policies get an empty title.
    /// </summary>
    public static string GetTitle(AvailableSecurityPolicy securityPolicy)
        => securityPolicy switch
        {
            AvailableSecurityPolicy.None => StringResources.AvailableSecurityPolicyNone,
            AvailableSecurityPolicy.Encryption => StringResources.AvailableSecurityPolicyEncryption,
            AvailableSecurityPolicy.Auth => StringResources.AvailableSecurityPolicyAuth,
            AvailableSecurityPolicy.EncryptionAndAuth => StringResources.AvailableSecurityPolicyEncryptionAndAuth,
            _ => string.Empty,
        };
}
