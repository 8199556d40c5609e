/*
 * Code-behind for an Avalonia user control whose constructor only builds its layout from the
 * paired markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.Assets;

namespace PrinoFen.Views.Configuration.Interfaces
{
    public partial class OptoportSettingsView : UserControl
    {
        public OptoportSettingsView()
        {
            InitializeComponent();
        }
    }
}
