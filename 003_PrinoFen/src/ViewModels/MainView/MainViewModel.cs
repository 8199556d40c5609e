/*
 * Drives the main window: the routed page content, the menu, a capped log panel, overlays, an
 * update toast and a notification badge. In the router constructor, page changes arrive through
 * the router's CurrentViewModelChanged event, and most other state changes arrive as messages
 * registered on the strong-reference messenger. Connect, disconnect, route and stop-wait requests
 * go back out as messages rather than direct calls. Logger messages are moved onto the UI thread
 * before they reach the log collection. With the parameterless constructor no router is set and
 * nothing is subscribed, so only the menu exists.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client.Extensions;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Logger;
using PrinoFen.Routing;
using PrinoFen.ViewModels.Notification;
using PrinoFen.ViewModels.Service;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using Avalonia.Collections;
using Avalonia.Threading;

namespace PrinoFen.ViewModels.MainView;

public partial class MainViewModel : ViewModelBase
{
    [ObservableProperty]
    private ViewModelBase? _content;

    [ObservableProperty]
    private MainMenuViewModel? _mainMenu;

    [ObservableProperty]
    private bool _isAutoScrollLog = true;

    public InitAppViewModel InitAppViewModel { get; } = new();

    /// <summary>
    /// Stays null when the parameterless constructor is used, which is why GoTo calls it with a
    /// null-conditional.
    /// </summary>
    private readonly HistoryRouter<PageModelBase> _router;

    private bool _isLogVisible;

    public bool IsConnectionButtonBusy
    {
        get => _isConnectionButtonBusy;
        set => SetProperty(ref _isConnectionButtonBusy, value);
    }

    public bool IsLogVisible
    {
        get => _isLogVisible;
        set => SetProperty(ref _isLogVisible, value);
    }

    public string Status
    {
        get => _status;
        set => SetProperty(ref _status, value);
    }

    [ObservableProperty]
    private BaseWriteGroupOperationSettingsViewModel _overlayContent;

    [ObservableProperty]
    private bool _isOverlayVisible;

    [ObservableProperty]
    private bool _isInterfaceOverlayVisible;

    [ObservableProperty]
    private bool _isUpdateToastVisible;

    private string _updateUrl = string.Empty;

    [ObservableProperty]
    private ObservableCollection<LogMessage> _selectedMessages = new();

    public AvaloniaList<LogMessage> LogMessages { get; } = new();

    /// <summary>
    /// Once the log holds more than this many entries, the 50 oldest are removed; for example,
    /// adding entry 1001 leaves 951.
    /// </summary>
    private const int _maxLogSize = 1000;

    /// <summary>
    /// Guards LogMessages while the log handler adds and trims entries.
    /// </summary>
    private object _syncRoot = new object();

    private bool _isConnectionButtonBusy;
    private string _status;

    public MainViewModel()
    {
        _mainMenu = new MainMenuViewModel(GoTo);
    }

    private void GoTo(Type vm)
    {
        _router?.GoTo(vm);
    }

    public MainViewModel(HistoryRouter<PageModelBase> router)
    {
        _router = router;
        // Content always mirrors whatever page the router has made current.
        _router.CurrentViewModelChanged += (PageModelBase viewModel) => Content = viewModel;

        _mainMenu = new MainMenuViewModel(GoTo);

        // A count of zero starts with the notification badge hidden.
        UpdateMessagesCounter(0);

        PrinoFenLogger.LogMessageAdded += PrinoFenLogger_LogMessageAdded;

        // The messenger holds strong references, so this instance stays registered until it is
        // explicitly unregistered.
        StrongReferenceMessenger.Default.Register<StatusMessage>(this, (r, msg) =>
        {
            Status = msg.Message;
        });

        StrongReferenceMessenger.Default.Register<ConnectionButtonStatus>(this, (r, msg) =>
        {
            IsConnectionButtonBusy = msg.IsConnectionButtonBusy;
        });

        StrongReferenceMessenger.Default.Register<BaseWriteGroupOperationSettingsViewModel>(this, (r, msg) =>
        {
            ShowGroupSettings(msg);
        });

        StrongReferenceMessenger.Default.Register<NewUpdateInfo>(this, (r, msg) =>
        {
            ShowUpdateToast(msg);
        });

        StrongReferenceMessenger.Default.Register<MeterNotificationCountChanged>(this, (r, msg) =>
        {
            UpdateMessagesCounter(msg.Count);
        });

        StrongReferenceMessenger.Default.Register<ShowInterfaceWaitOverlay>(this, (r, msg) =>
        {
            ShowInterfaceWaitOverlay();
        });

        StrongReferenceMessenger.Default.Register<HideInterfaceWaitOverlay>(this, (r, msg) =>
        {
            HideInterfaceWaitOverlay();
        });

        StrongReferenceMessenger.Default.Register<SerialChanged>(this, (r, msg) =>
        {
            ConnectionStateChanged();
        });
    }

    /// <summary>
    /// Opens the log file with the system's default handler, and does nothing if the file does not
    /// exist.
    /// </summary>
    public void ShowLog()
    {
        string path = PrinoFenLogger.LogPath;
        if (File.Exists(path))
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = path,
                UseShellExecute = true
            });
        }
    }

    /// <summary>
    /// Hides the overlay right after sending the stop request, without waiting for any reply.
    /// </summary>
    public void StopInterfaceWait()
    {
        StrongReferenceMessenger.Default.Send(new StopInterfaceWait());
        IsInterfaceOverlayVisible = false;
    }

    public void GoToNotifications()
    {
        StrongReferenceMessenger.Default.Send(new RouteMessage(typeof(NotificationViewModel)));
    }

    /// <summary>
    /// Runs synchronously on the UI thread. A value from 1 to 99 is shown as is, 100 or more shows
    /// "99" (150 gives "99"), and zero or less only hides the badge, leaving the old text in place.
    /// </summary>
    public void UpdateMessagesCounter(int value)
    {
        Dispatcher.UIThread.Invoke(() =>
        {
            if (value > 0)
            {
                MessageCounter = value < 100
                    ? value.ToString() 
                    : "99";

                CounterVisibility = true;
            }
            else
            {
                CounterVisibility = false;
            }
        });
    }

    [ObservableProperty]
    private bool _counterVisibility;
    [ObservableProperty]
    public string _connectionDescription;
    [ObservableProperty]
    private string _messageCounter = string.Empty;

    /// <summary>
    /// Sets the overlay content before showing it, then tells the settings view to reset its scroll
    /// position.
    /// </summary>
    private void ShowGroupSettings(BaseWriteGroupOperationSettingsViewModel vm)
    {
        OverlayContent = vm;
        IsOverlayVisible = true;
        StrongReferenceMessenger.Default.Send(new ResetGroupSettingsScroll());
    }

    private void ShowInterfaceWaitOverlay()
    {
        IsInterfaceOverlayVisible = true;
    }

    private void HideInterfaceWaitOverlay()
    {
        IsInterfaceOverlayVisible = false;
    }

    public void CloseUpdateToast()
    {
        IsUpdateToastVisible = false;
    }

    public void ShowUpdateToast(NewUpdateInfo info)
    {
        // The URL is kept so that DownloadUpdate can open it later.
        _updateUrl = info.Url;
        IsUpdateToastVisible = true;
    }

    public void DownloadUpdate()
    {
        OpenUrl(_updateUrl);
        CloseUpdateToast();
    }

    /// <summary>
    /// Tries a direct start first; if that throws, it falls back per operating system, and on any
    /// other OS the original exception is rethrown.
    /// </summary>
    private void OpenUrl(string url)
    {
        try
        {
            Process.Start(url);
        }
        catch
        {
            // hack because of this (same for other OSes): https://github.com/dotnet/corefx/issues/10361
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // On Windows, ampersands are escaped with ^ before the URL is handed to the shell.
                url = url.Replace("&", "^&");
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                Process.Start("xdg-open", url);
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                Process.Start("open", url);
            }
            else
            {
                throw;
            }
        }
    }

    public void CloseGroupSettings()
    {
        IsOverlayVisible = false;
    }

    public void Connect()
    {
        StrongReferenceMessenger.Default.Send(new ConnectCommand());
    }

    public void Disconnect()
    {
        StrongReferenceMessenger.Default.Send(new DisconnectCommand());
    }

    /// <summary>
    /// Re-posts itself to the UI thread when called from elsewhere. When an add pushes the log over
    /// the cap, the oldest entries are trimmed and no scroll request is sent for that message.
    /// </summary>
    private void PrinoFenLogger_LogMessageAdded(LogMessage msg)
    {
        if (!Dispatcher.UIThread.CheckAccess())
        {
            Dispatcher.UIThread.Post(() => PrinoFenLogger_LogMessageAdded(msg));
            return;
        }
        lock (_syncRoot)
        {
            LogMessages.Add(msg);
            if (LogMessages.Count > _maxLogSize)
            {
                LogMessages.RemoveRange(0, 50);
            }
            else
            {
                if (IsAutoScrollLog)
                {
                    StrongReferenceMessenger.Default.Send(new ScrollDownLog());
                }
            }
        }
    }

    public void ChangeLogState()
    {
        IsLogVisible = !IsLogVisible;
    }
    /// <summary>
    /// IsConnected comes from the base class; when it is true the description is the manager's
    /// connection description, a space and the serial number, otherwise it is empty.
    /// </summary>
    public override void ConnectionStateChanged()
    {
        string serial = MeterManager.Instance.Serial;
        ConnectionDescription = IsConnected
            ? MeterManager.Instance.ConnectionDescription + " " + serial
            : string.Empty;
    }
}

/// <summary>
/// Message sent by ShowGroupSettings so the settings view scrolls back to its top.
/// </summary>
public record ResetGroupSettingsScroll;

/// <summary>
/// Message sent after a log entry is added while auto-scroll is enabled.
/// </summary>
public record ScrollDownLog;
