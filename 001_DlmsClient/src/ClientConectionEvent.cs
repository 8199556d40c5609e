/*
 * Carries a connection state together with whether the command queue is free.
 */
namespace Dlms.Client
{
    public class ClientConectionEvent
    {
        public ClientConectionState State { get; set; }
        public bool IsQueueFree { get;  set; }
    }
}
