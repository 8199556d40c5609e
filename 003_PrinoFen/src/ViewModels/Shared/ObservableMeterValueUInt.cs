/*
 * A uint meter value with nothing added to the base.
 */
namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueUInt : ObservableMeterValue<uint>
{
}
