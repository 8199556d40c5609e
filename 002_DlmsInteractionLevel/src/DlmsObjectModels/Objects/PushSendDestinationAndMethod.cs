/*
 * Plain settable holder for where a push is sent, which service carries it and what message type
 * it uses.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class PushSendDestinationAndMethod
    {
        public ServiceType Service { get; set; }
        public string Destination { get; set; }
        public MessageType Message { get; set; }

        public PushSendDestinationAndMethod()
        {

        }
    }
}
