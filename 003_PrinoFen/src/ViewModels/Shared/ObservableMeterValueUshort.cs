/*
 * A ushort meter value with nothing added to the base.
 */
namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueUshort : ObservableMeterValue<ushort>
{
}
