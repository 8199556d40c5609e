/*
 * Code-behind for the quality user control, whose constructor only loads its XAML layout.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using PrinoFen.Assets;
using PrinoFen.ViewModels.Quality;

namespace PrinoFen.Views.Quality;

public partial class QualityView : UserControl
{

   public QualityView()
   {
      InitializeComponent();
   }

}
