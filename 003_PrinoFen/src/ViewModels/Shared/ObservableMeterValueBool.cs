/*
 * A bool meter value with nothing added to the base.
 */
namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueBool : ObservableMeterValue<bool>
{
}
