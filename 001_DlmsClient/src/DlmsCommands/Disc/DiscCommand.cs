/*
 * A disconnect command whose frame has no bytes; the constructor takes the session but stores
 * nothing.
 */
using System.Collections.Generic;

namespace Dlms.Client.DlmsCommands.Disc
{
    public class DiscCommand : IDlmsCommand
    {
        public DiscCommand(DlmsSession session)
        {

        }

        public string GetDescription()
        {
            return "Disconnect command";
        }

        public List<byte> GetFrame()
        {
            return new List<byte>();
        }
    }
}
