namespace PrinoFen.Helpers;

/// <summary>
/// A newer application version can be downloaded from <paramref name="Url"/>.
/// </summary>
public record NewUpdateInfo(string Url);
