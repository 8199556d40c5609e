namespace PrinoFen.Views.PassportInformation;

using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using PrinoFen.Assets;
using PrinoFen.ViewModels.PassportInformation;

public partial class PassportInformationView : UserControl
{
   /// <summary>
   /// Compiled bindings assume a PassportInformationViewModel DataContext, with
   /// InformationListItem grid rows.
   /// </summary>
   public PassportInformationView()
   {
      InitializeComponent();
   }
}
