/*
 * An int meter value with nothing added to the base.
 */
namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueInt : ObservableMeterValue<int>
{
}
