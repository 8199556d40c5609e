using Dlms.Client.Common.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Enums;

public static class AccessModeExtension
{
    /// <summary>
    /// NoAccess is also treated as read-only, so any mode that allows no writing counts.
    /// </summary>
    public static bool IsReadOnly(this AccessMode mode)
    {
        return mode == AccessMode.NoAccess || mode == AccessMode.Read || mode == AccessMode.AuthenticatedRead;
    }
}
