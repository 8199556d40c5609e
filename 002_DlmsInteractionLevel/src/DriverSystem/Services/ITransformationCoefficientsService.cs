/*
 * Contract for reading a TransformationCoefficients model through a DlmsManager and writing one
 * back, both asynchronously.
 */
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models;

namespace Dlms.InteractionLevel.DriverSystem.Services
{
    public interface ITransformationCoefficientsService
    {
        Task<TransformationCoefficients> Read(DlmsManager dlmsManager);
        /// <summary>
        /// Takes the whole model at once and reports the outcome as a bool.
        /// </summary>
        Task<bool> Write(DlmsManager dlmsManager, TransformationCoefficients model);
    }
}
