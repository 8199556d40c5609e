using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Linq;

namespace PrinoFen.ViewModels.Shared
{
    public partial class CustomPasswordBoxModel : ViewModelBase
    {
        //Flag for revealing an existent password on the text box
        [ObservableProperty]
        private bool _showPassword;

        /// <summary>
        /// Gets or sets the Text (password) to be shown in the Password TextBox
        /// </summary>
        public string Text
        {
            get => _text;
            set
            {
                SetProperty(ref _text, value);
                // An empty password shows a red border as a prompt; any text turns it gray.
                BorderColor = _text.Length == 0 ? Brushes.Red : Brushes.Gray;
            }
        }
        private string _text = string.Empty;
        //The border color of text box based on password existence, this changes from empty to fill
        [ObservableProperty]
        private IBrush _borderColor;

        public CustomPasswordBoxModel()
        {
            // Goes through the setter so the border colour starts red instead of null.
            Text = string.Empty;
        }
    }
}
