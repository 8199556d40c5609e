/*
 * Checks an appcast feed for newer builds of the application through NetSparkle. The constructor
 * builds the updater, hooks the version-comparison handler to its update-detected event and starts
 * the background check loop. StartFindUpdate triggers an extra check through the same updater.
 */
using NetSparkleUpdater;
using NetSparkleUpdater.Enums;
using NetSparkleUpdater.UI.Avalonia;
using System.Reflection;
using System.Threading.Tasks;
using NetSparkleUpdater.Events;
using System;
using Avalonia.Controls;
using NetSparkleUpdater.SignatureVerifiers;
using CommunityToolkit.Mvvm.Messaging;

namespace PrinoFen.Helpers
{
    /// <summary>
    /// Предоставляет методы для проверки обновлений.
    /// </summary>
    public class UpdateHelper
    {
        private readonly SparkleUpdater _sparkle;
        private string _url;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="UpdateHelper"/>.
        /// </summary>
        /// <param name="icon">Иконка.</param>
        public UpdateHelper(WindowIcon icon)
        {
            _url = "https://updates.example/prinofenupdates/downloads/x86/appcast.xml";
            // Only downloaded installers are signature-checked, against the DSA public key file
            // named here.
            _sparkle = new SparkleUpdater(_url, new DSAChecker(SecurityMode.OnlyVerifySoftwareDownloads, null, "NetSparkle_DSA.pub"))
            {
                UIFactory = new UIFactory(icon: icon, "", "")
            };
            _sparkle.UpdateDetectedAsync += Sparkle_UpdateDetectedWindowsAsync;
            // Starts the periodic check loop and runs a first check right away.
            _sparkle.StartLoop(true, true);
        }
        private async Task Sparkle_UpdateDetectedWindowsAsync(object sender, UpdateDetectedEventArgs e)
        {
            var url = e.LatestVersion?.DownloadLink;
            // Every branch sets NextAction, so a version that fails to parse or a missing download
            // link always ends in ProhibitUpdate.
            if (Version.TryParse(e?.LatestVersion?.Version, out var version))
                if (url is not null)
                {
                    // The update window opens only for a strictly newer feed version. For example,
                    // 1.3.0 in the feed against 1.2.0 installed shows it, while 1.2.0 against
                    // 1.2.0 prohibits it.
                    if (Assembly.GetEntryAssembly()?.GetName().Version < version)
                        e.NextAction = NextUpdateAction.ShowStandardUserInterface;
                    else
                        e.NextAction = NextUpdateAction.ProhibitUpdate;
                }
                else
                    e.NextAction = NextUpdateAction.ProhibitUpdate;
            else
                e.NextAction = NextUpdateAction.ProhibitUpdate;
        }

        private async Task Sparkle_UpdateDetectedAsync(object sender, UpdateDetectedEventArgs e)
        {
            // Prohibits by default so the standard update window never opens here. Instead, a
            // newer version's link is sent as a NewUpdateInfo message through the strong-reference
            // messenger.
            e.NextAction = NextUpdateAction.ProhibitUpdate;
            var url = e.LatestVersion?.DownloadLink;
            if (Version.TryParse(e?.LatestVersion?.Version, out var version) && url is not null)
                if (Assembly.GetEntryAssembly()?.GetName().Version < version)
                    StrongReferenceMessenger.Default.Send(new NewUpdateInfo(url));
        }

        /// <summary>
        /// Метод для запуска проверки обновлений.
        /// </summary>
        public void StartFindUpdate()
        {
            // Runs a check without showing any window, so any result still reaches the subscribed
            // handler.
            _sparkle.CheckForUpdatesQuietly();
        }


    }
}
