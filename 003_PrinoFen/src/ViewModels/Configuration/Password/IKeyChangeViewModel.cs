using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace PrinoFen.ViewModels.Configuration.Password;

/// <summary>
/// Key editor of one security suite.
/// </summary>
public interface IKeyChangeViewModel
{
    /// <summary>
    /// The key transfer request built from the entered keys, or null when an entered key is not
    /// usable.
    /// </summary>
    GlobalKeyTransferOptions? GetOptions();
}
