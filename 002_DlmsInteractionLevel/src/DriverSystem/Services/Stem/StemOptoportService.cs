/*
 * Reads and writes the inactivity and inter-character timeouts of the optical port's HDLC setup
 * object. When the object is missing, Read returns an empty model and Write reports success.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Optoport;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemOptoportService : IOptoportService
    {
        /// <summary>
        /// A null result means a read failed, not that the object is absent.
        /// </summary>
        public async Task<OptoportModel> Read(DlmsManager dlmsManager)
        {
            OptoportModel result = new OptoportModel();
            DlmsHdlcSetup optoport = dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.OptopPortSettings);
            if (optoport != null)
            {
                // A failed read returns null at once, so the second timeout is not read.
                if (!await optoport.InactivityTimeout.Read(optoport, dlmsManager, result.InactivityTimeout))
                {
                    return null;
                }

                if (!await optoport.InterCharachterTimeout.Read(optoport, dlmsManager, result.InterCharachterTimeout))
                {
                    return null;
                }
            }

            return result;
        }

        public async Task<bool> Write(DlmsManager dlmsManager, OptoportModel model)
        {
            DlmsHdlcSetup optoport = dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.OptopPortSettings);
            if (optoport != null)
            {
                // Writes stop at the first failure; a timeout written before it stays applied on
                // the meter.
                if (!await optoport.InactivityTimeout.WriteIfAvailable(optoport, dlmsManager, model.InactivityTimeout))
                {
                    return false;
                }

                if (!await optoport.InterCharachterTimeout.WriteIfAvailable(optoport, dlmsManager, model.InterCharachterTimeout))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
