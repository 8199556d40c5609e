/*
 * Service response mapping protocol-manager interfaces to protocols; as a dictionary, each
 * interface appears at most once, and it starts empty.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.ProtocolManager
{
    public class ProtocolManagerModel : BaseServiceResponse
    {
        public Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol> Model { get; set; } = new Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol>();
    }
}
