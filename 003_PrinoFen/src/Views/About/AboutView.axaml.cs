/*
 * Code-behind for the About user control; its constructor only calls InitializeComponent to build
 * the markup-defined content.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

using PrinoFen.Managers;


namespace PrinoFen.Views.About;

public partial class AboutView : UserControl
{
    public AboutView()
    {
        this.InitializeComponent();
    }
}
