namespace PrinoFen.Assets;

/// <summary>
/// Culture names of the interface languages the app offers.
/// </summary>
public static class AppCulture
{
    public const string RuCulture = "ru-RU";

    public const string KzCulture = "kk-KZ";

    public const string DefaultCulture = RuCulture;
}
