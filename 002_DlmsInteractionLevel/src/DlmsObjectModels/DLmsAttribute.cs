using Dlms.Client.Apdu;
using Dlms.DriverSystem.Dto;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels;

public abstract class DlmsAttribute{
    protected DlmsAttribute(DlmsDataType dataType, byte index, AccessMode mode)
    {
        DataType = dataType;
        Index = index;
        AccessMode = mode;
    }

    public DlmsDataType DataType { get; set; }
    public byte Index { get; set; }
    public DateTime? LastUpdate { get; protected set; }
    public AccessMode AccessMode { get; set; }
    public bool CanWrite => AccessMode is AccessMode.Write or AccessMode.AuthenticatedWrite or AccessMode.AuthenticatedReadWrite or AccessMode.ReadWrite; 
    /// <summary>
    /// True for every mode except NoAccess, including write-only ones.
    /// </summary>
    public bool IsAvailable => AccessMode != AccessMode.NoAccess;
    public abstract bool SetValue(Responses.Response response, DlmsManager manager);
    public abstract object? GetValue();
    public abstract ApduObject GetApdu(DlmsManager manager);
    
    public  virtual bool Init(DlmsAttributeDto dto)
    {
        // A DTO for another index is rejected and nothing changes. A match updates only the data
        // type and access mode.
        if (dto.Index != Index) return false;
        DataType = dto.DataType;
        AccessMode = dto.AccessMode;
        return true;
    }

}
