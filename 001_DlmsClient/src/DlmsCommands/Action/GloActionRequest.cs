/*
 * Produces a ciphered action request. It passes the wrapped command's plain frame to the session
 * cipher with tag 0xCB and the client system title, and the encrypted bytes become the frame. The
 * description prefixes the wrapped command's text.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Action
{
    public class GloActionRequest : IFrameCommand
    {
        private readonly ActionRequestCommand _command;
        private readonly DlmsSession _session;

        public GloActionRequest(ActionRequestCommand command, DlmsSession session)
        {
            _command = command;
            _session = session;
        }

        public List<byte> GetFrame()
        {
            return _session.Cipher.Encrypt((byte)0xCB, _session.Cipher.SystemTitle, _command.GetFrame().ToArray()).ToList();
        }

        public string GetDescription()
        {
            return "GloActionRequest " + _command.GetDescription();
        }
    }
}
