/*
 * Pairs a DLMS security suite with its display title from StringResources for the two suites the
 * picker offers.
 */
namespace PrinoFen.ViewModels.Configuration.Password;

using Assets;
using Dlms.Client.Common.Enums;

public record SecuritySuiteItem(SecuritySuite SecuritySuite, string Title)
{
    /// <summary>
    /// Any other suite gets an empty Title.
    /// </summary>
    public SecuritySuiteItem(SecuritySuite securitySuite)
        : this(securitySuite, GetTitle(securitySuite))
    { }

    public static string GetTitle(SecuritySuite securityPolicy)
        => securityPolicy switch
        {
            SecuritySuite.AesGcm128 => StringResources.SecuritySuiteAesGcm128,
            SecuritySuite.KuznechikCtrCMAC => StringResources.SecuritySuiteKuznCtrCMAC,
            _ => string.Empty,
        };
}
