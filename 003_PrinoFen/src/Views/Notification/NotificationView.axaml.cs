/*
 * Code-behind for an Avalonia user control that only loads its XAML layout.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Notification
{
    public partial class NotificationView : UserControl
    {
        public NotificationView()
        {
            // Builds the control tree declared in the markup.
            this.InitializeComponent();
        }
    }
}
