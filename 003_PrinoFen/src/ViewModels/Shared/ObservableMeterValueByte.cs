/*
 * A byte meter value with nothing added to the base.
 */
namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueByte : ObservableMeterValue<byte>
{
}
