
/*
 * Page model that groups the metering point data editor and the transformation coefficient editor,
 * each created once and exposed read-only.
 */
namespace PrinoFen.ViewModels.Configuration.UserData;

public class UserDataViewModel : PageModelBase
{
    public MeteringPointDataViewModel MeteringPointData { get; } = new();
    
    public TransformationCoefficientsConfigurationViewModel TransformationCoefficientsConfiguration { get; } = new();
    public UserDataViewModel()
    {
    }
}
