/*
 * An empty record with no members, so only its type carries meaning.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace PrinoFen.Helpers;

public record ShowInterfaceWaitOverlay()
{
}
