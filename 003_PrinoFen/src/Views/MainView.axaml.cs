/*
 * Code-behind for the main view. The constructor subscribes to two messenger notifications, and
 * each one posts a scroll action to the UI thread. One scrolls the log list to its end and the
 * other returns the group-settings panel to its top. CopyLog puts the text of the selected log
 * entries on the clipboard.
 */
using Avalonia.Input.Platform;
using Avalonia.Markup.Xaml;
using Avalonia.Controls;
using Avalonia.Threading;
using System;
using System.Threading.Tasks;
using System.Linq;
using PrinoFen.ViewModels;
using PrinoFen.Managers.Logger;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.ObjectModel;
using Avalonia.Interactivity;


namespace PrinoFen.Views
{
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();

            StrongReferenceMessenger.Default.Register<ViewModels.MainView.ScrollDownLog>(
                this, (_, _) => ScrollLogDown()
            );

            StrongReferenceMessenger.Default.Register<ViewModels.MainView.ResetGroupSettingsScroll>(
                this, (_, _) => ResetGroupSettingsScroll()
            );
        }

        public void CopyLog(object sender, RoutedEventArgs args)
        {
            // Copying needs the top-level window's clipboard, so a view that is not attached to a
            // window copies nothing.
            var topDialog = TopLevel.GetTopLevel(this);
            if (topDialog is null)
            {
                return;
            }
            var clipboard = topDialog.Clipboard;

            if (clipboard is null)
            {
                return;
            }

            // If the selection is not this collection type, messages is null and the clipboard is
            // left unchanged.
            var messages = LogBox.SelectedItems as ObservableCollection<LogMessage>;

            Dispatcher.UIThread.InvokeAsync(async () =>
            {
                if (messages != null)
                {
                    // Entries are joined by newlines, so selected messages "a" and "b" become
                    // "a\nb".
                    await clipboard.SetTextAsync(string.Join('\n', messages.Select(x =>
                    {
                        return x.Message;
                    }).ToArray()));
                }
            });
        }

        private void ScrollLogDown()
        {
            Dispatcher.UIThread.InvokeAsync(() =>
            {
                // If the list's scroller is not a ScrollViewer, the cast yields null and no
                // scrolling happens.
                var scrollViewer = LogBox.Scroll as ScrollViewer;

                scrollViewer?.ScrollToEnd();
            });
        }

        private void ResetGroupSettingsScroll()
        {
            Dispatcher.UIThread.InvokeAsync(() =>
            {
                GroupSettingsScroll.ScrollToHome();
            });
        }
    }
}
