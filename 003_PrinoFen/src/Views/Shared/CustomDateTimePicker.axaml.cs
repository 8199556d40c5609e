using Avalonia.Controls;

namespace PrinoFen.Views.Shared
{
    public partial class CustomDateTimePicker : UserControl
    {
        public CustomDateTimePicker()
        {
            // Layout binds SelectedDate and SelectedTime, so DataContext needs a
            // CustomDateTimePickerModel.
            InitializeComponent();
        }
    }
}
