/*
 * Tests of the app shell on the Avalonia headless platform: the driver-loading splash, the main
 * menu and its tree, the log panel, stored preferences, the About page and pushed notifications.
 * Most tests take the main view model from AppHost.StartAsync and pages from AppHost.Get, and some
 * connect to the meter simulator through AppHost. That state, the global
 * StrongReferenceMessenger.Default and the current cultures outlive a single test, so the tests
 * that change them restore them in finally blocks. Asynchronous work is awaited by polling with
 * Until, which returns on timeout without failing, so each wait is followed by its own assertion.
 */
using System.Globalization;
using System.Reflection;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Logger;
using PrinoFen.Managers.Services.Energy;
using PrinoFen.ViewModels.About;
using PrinoFen.ViewModels.AppPreferences;
using PrinoFen.ViewModels.MainView;
using PrinoFen.ViewModels.Notification;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Service;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using PrinoFen.Views;
using PrinoFen.Views.MainMenu;
using PrinoFen.Views.Service;
using Xunit;

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// The shell the app's container builds (splash, menu, log panel, preferences,
/// About, notifications), against the meter stand-in where a meter is needed.
/// </summary>
public class ShellJobTests
{
    /// <summary>
    /// Polls the condition every 20 ms until it holds or timeoutMs has passed; with the default
    /// 8000 ms that is at most 400 polls. It never throws, so the caller must assert afterwards.
    /// </summary>
    private static async Task Until(Func<bool> condition, int timeoutMs = 8000)
    {
        // Only the delays count towards the timeout, so the real wall time can be longer than
        // timeoutMs.
        for (var waited = 0; waited < timeoutMs && !condition(); waited += 20)
        {
            await Task.Delay(20);
        }
    }

    /// <summary>
    /// Attaches the control to a shown window so that its load handlers run; the window is returned
    /// for closing and for clipboard access.
    /// </summary>
    private static Window Show(Control content)
    {
        var window = new Window { Content = content, Width = 1200, Height = 800 };
        window.Show();
        return window;
    }

    [AvaloniaFact]
    public async Task Splash_LoadsTheDriversThenHides()
    {
        var splash = new InitAppViewModel();
        // The model starts out loading before any view is attached.
        Assert.True(splash.IsLoading);

        // The view starts the load as soon as it gets its model, as in the main window.
        Show(new InitAppView { DataContext = splash });
        Assert.Equal(StringResources.DriverLoading, splash.LoadingText);
        await Until(() => !splash.IsLoading);

        Assert.False(splash.IsLoading);
        // The loaded drivers must include the manufacturer with Id "NME".
        Assert.Contains(DriverManager.Manufacturers, m => m.Id == "NME");
    }

    [AvaloniaFact]
    public async Task Menu_OpensEveryPage_AndFollowsTheMovesToPassportAndNotifications()
    {
        var main = await AppHost.StartAsync();
        var menu = main.MainMenu!;
        var locator = new ViewLocator();
        // Flattens the menu: an item with children contributes only its children, and a leaf
        // contributes itself, so parent entries are never selected.
        foreach (var item in menu.MenuItems.SelectMany(i => i.Childs.Count > 0 ? i.Childs.ToList() : new List<MainMenuItem> { i }))
        {
            // Selecting an item sets main.Content to an instance of the item's view model type,
            // and the ViewLocator must be able to build a view for it; the item title is the
            // failure message.
            menu.SelectedItem = item;
            Assert.IsType(item.ViewModel, main.Content);
            Assert.True(locator.Match(main.Content), item.Title);
        }

        // The menu control contains exactly one TreeView; setting its selection drives the menu's
        // selection.
        var tree = Show(new MainMenuControl { DataContext = menu }).GetLogicalDescendants().OfType<TreeView>().Single();
        var connectionItem = menu.MenuItems.SelectMany(i => i.Childs).First(i => i.ViewModel == typeof(ConnectionSettingsViewModel));
        tree.SelectedItem = connectionItem;
        Assert.IsType<ConnectionSettingsViewModel>(main.Content);

        // The move after a connect shows in the menu, so choosing the connection page again works.
        StrongReferenceMessenger.Default.Send(new RouteMessage(typeof(PassportInformationViewModel)));
        Assert.IsType<PassportInformationViewModel>(main.Content);
        // The route message also moves the tree's selection, so the tree never stays on an item
        // that is no longer shown.
        Assert.Equal(typeof(PassportInformationViewModel), (tree.SelectedItem as MainMenuItem)?.ViewModel);
        tree.SelectedItem = connectionItem;
        Assert.IsType<ConnectionSettingsViewModel>(main.Content);

        main.GoToNotifications();
        Assert.IsType<NotificationViewModel>(main.Content);
        Assert.Equal(typeof(NotificationViewModel), (tree.SelectedItem as MainMenuItem)?.ViewModel);
    }

    [AvaloniaFact]
    public async Task LogPanel_ShowsPausesCopiesAndWritesTheFile()
    {
        var main = await AppHost.StartAsync();
        // The main view's splash loads the drivers again; wait for it before the next test connects.
        main.InitAppViewModel.IsLoading = true;
        var view = new MainView { DataContext = main };
        var window = Show(view);
        // Showing MainView starts the splash load again.
        await Until(() => !main.InitAppViewModel.IsLoading);
        var scrolls = 0;
        // A private recipient object lets the finally block remove exactly this handler.
        var recipient = new object();
        StrongReferenceMessenger.Default.Register<ScrollDownLog>(recipient, (_, _) => scrolls++);
        try
        {
            var wasVisible = main.IsLogVisible;
            main.ChangeLogState();
            Assert.NotEqual(wasVisible, main.IsLogVisible);

            // Send appends a log line, posts one ScrollDownLog and writes the line to the log
            // file.
            StatusPanelHelper.Send("log panel line one");
            Assert.EndsWith("log panel line one", main.LogMessages[^1].Message);
            Assert.Equal(1, scrolls);
            Assert.Contains("log panel line one", File.ReadAllText(PrinoFenLogger.LogPath));

            // The pause button stops the scrolling to the newest line.
            var pause = view.GetLogicalDescendants().OfType<ToggleButton>().Single();
            // The pause toggle clears IsAutoScrollLog, so the next line posts no scroll and the
            // count stays 1.
            pause.IsChecked = true;
            Assert.False(main.IsAutoScrollLog);
            StatusPanelHelper.Send("log panel line two");
            Assert.Equal(1, scrolls);

            var box = view.FindControl<ListBox>("LogBox")!;
            box.SelectedItems!.Clear();
            box.SelectedItems.Add(main.LogMessages[^2]);
            box.SelectedItems.Add(main.LogMessages[^1]);
            // Emptying the clipboard first lets the loop below tell when the copy has arrived.
            await window.Clipboard!.SetTextAsync(string.Empty);
            view.CopyLog(view, new RoutedEventArgs());
            string? copied = null;
            // Waits up to 100 × 20 ms, about two seconds, for the copied text.
            for (var i = 0; i < 100 && string.IsNullOrEmpty(copied); i++)
            {
                await Task.Delay(20);
                copied = await window.Clipboard.GetTextAsync();
            }
            // The copy joins the selected messages with '\n' in list order.
            Assert.Equal([main.LogMessages[^2].Message, main.LogMessages[^1].Message], copied.Split('\n'));
        }
        finally
        {
            StrongReferenceMessenger.Default.UnregisterAll(recipient);
            // Removes whatever the view registered on the global messenger, so it gets no messages
            // after its window closes.
            StrongReferenceMessenger.Default.UnregisterAll(view);
            // The pause changed the shared main model, so auto-scroll is turned back on for later
            // tests.
            main.IsAutoScrollLog = true;
            window.Close();
        }
    }

    [AvaloniaFact]
    public async Task LanguageAndUnits_AreSavedAndAppliedAfterARestart()
    {
        var preferences = AppHost.Get<AppPreferencesViewModel>();
        var energyUnits = preferences.UnitSettings[3];
        var culture = CultureInfo.CurrentCulture;
        var uiCulture = CultureInfo.CurrentUICulture;
        var passport = AppHost.Get<PassportInformationViewModel>();
        // An empty item list makes the wait below end only after the read that follows this
        // connect.
        passport.Items = new();
        var meter = await AppHost.ConnectTcpAsync();
        try
        {
            // The read after a connect comes first; the meter takes one request at a time.
            await Until(() => passport.Items.Count > 0);
            preferences.LanguageSelector.SelectedCulture =
                preferences.LanguageSelector.Cultures.First(c => c.Culture == AppCulture.KzCulture);
            energyUnits.SelectedOption = energyUnits.Options.First(o => o.Scaler == AdditionalScaler.Kilo);
            // Save writes the choices to the stored settings that Reload reads back.
            preferences.Save();

            // A restart: the stored file is read again, the page is built anew and the app applies
            // the culture at start; readings take the units on their next read.
            AppPreferencesSettings.Default.Reload();
            var reopened = new AppPreferencesViewModel();
            // Unregistering keeps this second preferences model from handling messages next to the
            // container's model.
            StrongReferenceMessenger.Default.UnregisterAll(reopened);
            Assert.Equal(AppCulture.KzCulture, reopened.LanguageSelector.SelectedCulture.Culture);
            Assert.Equal(AdditionalScaler.Kilo, reopened.UnitSettings[3].SelectedOption.Scaler);
            // Calls the App's non-public LoadCulture on a new App to apply the stored culture as a
            // start would.
            typeof(global::PrinoFen.App).GetMethod("LoadCulture", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new global::PrinoFen.App(), null);
            Assert.Equal(AppCulture.KzCulture, CultureInfo.CurrentUICulture.Name);
            var energy = await new EnergyService().Update(MeterManager.Instance, false);
            // The energy read picks up the stored Kilo scaler.
            Assert.Equal(AdditionalScaler.Kilo, energy.EnergyByTariffs[0].ActiveImport.AdditionalScaler);
        }
        finally
        {
            preferences.LanguageSelector.SelectedCulture =
                preferences.LanguageSelector.Cultures.First(c => c.Culture == AppCulture.DefaultCulture);
            energyUnits.SelectedOption = energyUnits.Options.First(o => o.Scaler == AdditionalScaler.None);
            // Saving the defaults keeps the stored file from carrying Kilo and the Kz culture into
            // other tests.
            preferences.Save();
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = uiCulture;
            await AppHost.DisconnectAsync(meter);
        }
    }

    [AvaloniaFact]
    public async Task About_ShowsTheVersionLine()
    {
        var main = await AppHost.StartAsync();
        // Selecting the About menu item makes an AboutViewModel the main content.
        main.MainMenu!.SelectedItem = main.MainMenu.MenuItems.SelectMany(i => i.Childs).First(i => i.ViewModel == typeof(AboutViewModel));
        var about = Assert.IsType<AboutViewModel>(main.Content);

        var view = new ViewLocator().Build(about)!;
        view.DataContext = about;
        Show(view);

        // The expected label text is the About caption, a space and the entry assembly's version.
        var version = Assembly.GetEntryAssembly()!.GetName().Version!.ToString();
        Assert.Contains(view.GetLogicalDescendants().OfType<Label>(),
            l => l.Content as string == $"{StringResources.AboutCurrentVersion} {version}");
    }

    [AvaloniaFact]
    public async Task PushedNotification_ShowsWithTheBadge_AndClears()
    {
        var main = await AppHost.StartAsync();
        var notifications = AppHost.Get<NotificationViewModel>();
        // Starting from an empty list means every item counted later came from this connection.
        notifications.Clear();
        var meter = await AppHost.ConnectTcpAsync(options: new MeterSimulator.SimulatorOptions { Port = 0, PushPeriod = 1 });
        try
        {
            // The client reads pushed frames with its next request: a keep-alive at half the timeout.
            await Until(() => main.CounterVisibility);
            // Until does not fail on timeout, so the badge is asserted here.
            Assert.True(main.CounterVisibility);
            // The badge text is the number of notification items.
            Assert.Equal(notifications.Items.Count.ToString(), main.MessageCounter);
            // The stand-in pushes its tamper flags (seed: device cover and magnetic field).
            Assert.Contains(notifications.Items, n => n.Event.Contains(TamperMode.DeviceCover.GetDescription()));

            main.GoToNotifications();
            // The notification page shown is the same instance the container hands out.
            Assert.Same(notifications, main.Content);
            notifications.Clear();

            Assert.Empty(notifications.Items);
            // Clearing the list hides the badge.
            Assert.False(main.CounterVisibility);
        }
        finally
        {
            // No more pushes while the link is being closed.
            meter.Options.PushPeriod = 0;
            // Pushes are stopped first, and the pause lets frames already sent arrive before the
            // link closes.
            await Task.Delay(300);
            await AppHost.DisconnectAsync(meter);
            // Clears any notifications that arrived before the disconnect, so later tests start
            // with none.
            notifications.Clear();
        }
    }
}
