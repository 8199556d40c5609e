/*
 * A view-model base that adds nothing to ViewModelBase.
 */
namespace PrinoFen.ViewModels;

public class PageModelBase :
    ViewModelBase
{
}
