using Dlms.Client.DlmsCommands;
using Dlms.Client.LinkInterface;

namespace Dlms.Client.DataLinkLayer;

/// <summary>
/// Data link layer: wraps commands into frames and turns received frames into responses.
/// </summary>
public interface IDataLinkProtocol
{
    byte[] CreateFrame(IDlmsCommand command, DlmsSession session);

    /// <param name="lastData">Segments received so far of a segmented I-frame</param>
    /// <param name="notifyMoreDataResponse">Segments received so far of a segmented UI-frame</param>
    IDlmsResponse ParseResponse(
        DlmsSession session,
        LinkLevelRecivedData response,
        HdlcNeedMoreDataResponse? lastData = null,
        NotifyHdlcNeedMoreDataResponse? notifyMoreDataResponse = null);
}
