/*
 * Reads and writes two numeric registers, line resistance and transformation resistance, looking
 * each one up in the meter's object list and skipping it when the lookup returns null. The first
 * failed step aborts, with null from Read or false from Write.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Resistance;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;
public class StemResistanceService : IResistanceService
{
    /// <summary>
    /// The model starts with its own initial fields and each register's Read fills one of them. A
    /// register absent from the object list leaves its field untouched, while a failed read returns
    /// null for the whole model.
    /// </summary>
    public async Task<ResistanceModel> Read(DlmsManager dlmsManager)
    {
        var resistanceModel = new ResistanceModel();
        var overLimitObj = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LineResistance);
        if (overLimitObj != null)
        {
            if (!await overLimitObj.Read(dlmsManager, resistanceModel.LineResistance))
                return null;
        }
        var trResObj = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.TransformationResistance);
        if (trResObj != null)
        {
            if (!await trResObj.Read(dlmsManager, resistanceModel.TrasformationResistance))
                return null;
        }
        return resistanceModel;
    }

    public async Task<bool> Write(DlmsManager dlmsManager, ResistanceModel model)
    {
        var overLimitObj = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LineResistance);
        if (overLimitObj != null)
        {
            if (!await overLimitObj.WriteIfAvailable(dlmsManager, model.LineResistance))
                return false;
        }
        var trResObj = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.TransformationResistance);
        if (trResObj != null)
        {
            if (!await trResObj.WriteIfAvailable(dlmsManager, model.TrasformationResistance))
                return false;
        }
        return true;
    }

}
