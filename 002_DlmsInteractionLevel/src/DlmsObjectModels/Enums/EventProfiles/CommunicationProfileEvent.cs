/*
 * Communication events: Disconnect is 0, Connect is 1.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum CommunicationProfileEvent
{
    Disconnect,
    Connect
}
