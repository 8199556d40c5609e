/*
 * Holds SNTP settings (activation flag, server address, port, attempt count and synchronization
 * time), set together through the constructor and still mutable afterwards.
 */
using Dlms.Client.Types.Date;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Sntp
{
    public class SntpModel
    {
        /// <summary>
        /// There is no parameterless constructor, so every instance must supply all five values.
        /// Nothing is checked here: a null address or time is stored as given.
        /// </summary>
        public SntpModel(bool activated, string serverAddress, ushort port, byte attempts, DlmsTime synchronizationTime)
        {
            Activated = activated;
            ServerAddress = serverAddress;
            Port = port;
            Attempts = attempts;
            SynchronizationTime = synchronizationTime;
        }

        public bool Activated { get; set; }
        public string ServerAddress { get; set; }
        public ushort Port { get; set; }
        public byte Attempts { get; set; }
        public DlmsTime SynchronizationTime { get; set; }
    }
}
