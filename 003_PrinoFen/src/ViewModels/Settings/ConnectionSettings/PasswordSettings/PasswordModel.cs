/*
 * Wraps one CustomPasswordBoxModel for binding; SetValue pushes text into it from outside the
 * view.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings
{
    public class PasswordModel : ViewModelBase
    {
        public CustomPasswordBoxModel Model { get; } = new CustomPasswordBoxModel();

        public void SetValue(string text)
            => Model.Text = text;
    }
}
