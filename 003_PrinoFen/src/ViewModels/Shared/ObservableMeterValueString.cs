/*
 * A string meter value with nothing added to the base.
 */
namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueString : ObservableMeterValue<string>
{
}
