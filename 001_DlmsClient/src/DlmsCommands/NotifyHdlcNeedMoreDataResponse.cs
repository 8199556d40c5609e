/*
 * Subtype of HdlcNeedMoreDataResponse that adds nothing and passes both constructor arguments
 * straight to the base.
 */
namespace Dlms.Client.DlmsCommands;

public class NotifyHdlcNeedMoreDataResponse : HdlcNeedMoreDataResponse
{
    public NotifyHdlcNeedMoreDataResponse(LinkInterface.LinkLevelRecivedData linkLevelRecivedData, HdlcNeedMoreDataResponse previuous = null) : base(linkLevelRecivedData, previuous)
    {
    }
}
