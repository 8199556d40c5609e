namespace PrinoFen.Managers.Services.Configuration.UpdateMeter;

/// <summary>
/// Whether <see cref="UrlBase64.Encode"/> keeps the trailing '=' signs.
/// </summary>
public enum PaddingPolicy
{
    Discard,
    Keep,
}
