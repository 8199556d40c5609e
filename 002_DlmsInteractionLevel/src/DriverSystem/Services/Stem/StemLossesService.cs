/*
 * Reads the line and transformation loss registers into a LossesModel. Either register may be
 * missing from the object list, which leaves its field at the model's default. A failed read of a
 * present register makes the whole result null, and if line losses fail the transformation read is
 * not attempted.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Losses;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemLossesService : ILossesService
    {
        public async Task<LossesModel?> Read(DlmsManager dlmsManager)
        {
            LossesModel result = new LossesModel();
            DlmsNumberRegister? linesLosses = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.LineLosses);
            if (linesLosses != null)
            {
                if (!await linesLosses.Read(dlmsManager, result.LossesLine))
                {
                    return null;
                }
            }

            DlmsNumberRegister? transformLosses = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.TransformationLosses);
            if (transformLosses != null)
            {
                if (!await transformLosses.Read(dlmsManager, result.LossesTransform))
                {
                    return null;
                }
            }

            return result;
        }
    }
}
