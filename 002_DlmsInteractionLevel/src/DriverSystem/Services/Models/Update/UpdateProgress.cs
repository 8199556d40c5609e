/*
 * Reports update progress as a percent, an UpdateState and message.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Update
{
    public record UpdateProgress(double Percent, UpdateState State, string Message); 
}
