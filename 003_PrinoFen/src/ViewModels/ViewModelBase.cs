/*
 * A base view model that mirrors the meter link's connection state and whether meter actions can
 * run, so pages can bind to both. It seeds both flags from the meter manager's current session,
 * then updates them from each MeterStateChanged message. Subclasses react through
 * ConnectionStateChanged.
 */
using Avalonia.Collections;
using Avalonia.Controls.Primitives;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.Managers;

namespace PrinoFen.ViewModels
{
    public partial class ViewModelBase : ObservableObject
    {
        private bool _isMeterActionAvailable = false;
        public bool IsMeterActionAvailable
        {
            get => _isMeterActionAvailable;
            set
            {
                SetProperty(ref _isMeterActionAvailable, value);
            }
        }

        private bool _isConnected = false;
        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                SetProperty(ref _isConnected, value);
                // Runs on every assignment, even when the value is unchanged, because
                // SetProperty's result is not checked.
                ConnectionStateChanged();
            }
        }
        [ObservableProperty]
        private ScrollBarVisibility _externalScrollBarVisibility = ScrollBarVisibility.Visible;

        public ViewModelBase()
        {
            // A page made after the last state message starts from the link's current state; the
            // messages below keep it in step from then on.
            _isConnected = MeterManager.Instance?.Manager?.Client?.Session.IsConnected == true;
            _isMeterActionAvailable = _isConnected;
            StrongReferenceMessenger.Default.Register<MeterStateChanged>(this, (r, msg) =>
            {
                // Availability is set before IsConnected so the ConnectionStateChanged hook
                // already sees the new availability.
                IsMeterActionAvailable = msg.IsMeterActionAvailable;
                IsConnected = msg.IsConnected;
            });
        }

        /// <summary>
        /// Override hook, called after the new IsConnected value is stored and announced.
        /// </summary>
        public virtual void ConnectionStateChanged()
        {
        }
    }
}
