using System.Reflection;
using System.Text;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Dlms.Client.DlmsObjectModels;
using ICSharpCode.SharpZipLib.Zip;
using MeterSimulator;
using NetSparkleUpdater;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.UpdateMeter;
using PrinoFen.ViewModels.Configuration.UpdateMeter;
using UpdateServers;
using Xunit;

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// The application and firmware updates against the update stand-ins (stubs/UpdateServers),
/// listening where the app's URLs point: updates.example:443 (https) and firmware.example:30990,
/// which .ci/run maps to 127.0.0.1, with a certificate it makes the machine trust.
/// </summary>
public class UpdateJobTests
{
    private static readonly Version NewPu = new(1, 3, 0, 0);
    private static readonly Version NewMi = new(1, 0, 1, 0);

    [AvaloniaFact]
    public async Task Start_OffersOnlyANewerVersionOfTheFeed()
    {
        var opened = new List<Window>();
        using var watch = Window.WindowOpenedEvent.AddClassHandler(typeof(Window), (sender, _) => opened.Add((Window)sender!));
        var running = Assembly.GetEntryAssembly()!.GetName().Version!;

        await CheckAtStart(running.ToString());
        Assert.Empty(opened);

        var newer = new Version(running.Major, running.Minor + 1, 0).ToString();
        await CheckAtStart(newer);
        Assert.NotEmpty(opened);
        Assert.All(opened, offer =>
            Assert.Equal($"Version {newer} is available.", ((StackPanel)offer.Content!).Children.OfType<TextBlock>().First().Text));
        opened.ForEach(offer => offer.Close());
    }

    [AvaloniaFact]
    public async Task CheckOnline_ShowsTheUpdateTheServerHasForTheMeter()
    {
        var server = new FirmwareServer(NewPu, NewMi);
        server.Start();
        var page = await Page(UpdateType.Online);
        var meter = await ConnectAsync();
        try
        {
            await page.FindUpdate();
            Assert.Equal($"PU {NewPu}, MI {NewMi}", page.Status);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
            server.Stop();
        }
    }

    [AvaloniaFact]
    public async Task UpdateOnline_TransfersBothImagesAndTheNewVersionsReadBack()
    {
        var server = new FirmwareServer(NewPu, NewMi);
        server.Start();
        var page = await Page(UpdateType.Online);
        var meter = await ConnectAsync();
        try
        {
            await page.FindUpdate();
            await page.Update();
            Assert.Equal(StringResources.UpdateStatusOk, page.Status);
            Assert.Equal(NewPu.ToString(), Passport(SpodesObject.SoftwareVersion));
            Assert.Equal(NewMi.ToString(), Passport(SpodesObject.SoftwareVersionMi));

            // The updated meter has nothing left to update.
            await page.FindUpdate();
            Assert.Equal(StringResources.UpdateNotFound, page.Status);
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
            server.Stop();
        }
    }

    [AvaloniaFact]
    public async Task UpdateFromFile_TransfersTheHexImageOfTheOfuFile()
    {
        var folder = Directory.CreateTempSubdirectory();
        var file = Path.Combine(folder.FullName, "nme.ofu");
        var corrupt = Path.Combine(folder.FullName, "corrupt.ofu");
        WriteOfu(file, FirmwareImage.ToIntelHex(FirmwareImage.Make(NewPu, 700)));
        File.WriteAllText(corrupt, "not a firmware package");

        var page = await Page(UpdateType.Offline);
        // What OpenFile does with the file the picker gives; it shows an exception as UpdateLoadError.
        var finder = (OfflineUpdateFinder)typeof(OfflineUpdateViewModel)
            .GetField("_finder", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(page.OfflineUpdateViewModel)!;
        await Assert.ThrowsAsync<ZipException>(() => finder.Init(corrupt));
        Assert.True(await finder.Init(file));

        var meter = await ConnectAsync();
        try
        {
            await page.FindUpdate();
            Assert.Equal($"PU {NewPu} from file", page.Status);
            await page.Update();
            Assert.Equal(StringResources.UpdateStatusOk, page.Status);
            Assert.Equal(NewPu.ToString(), Passport(SpodesObject.SoftwareVersion));
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
            folder.Delete(true);
        }
    }

    /// <summary>
    /// Serves the feed at the given version and runs the check MainWindow starts, to its end.
    /// </summary>
    private static async Task CheckAtStart(string version)
    {
        var feed = new UpdateFeed(version, UpdateFeed.LoadCertificate());
        feed.Start();
        try
        {
            var helper = new UpdateHelper(null!);
            helper.StartFindUpdate();
            var sparkle = (SparkleUpdater)typeof(UpdateHelper)
                .GetField("_sparkle", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(helper)!;
            // Joins the check that is running.
            await sparkle.CheckForUpdatesQuietly();
            Dispatcher.UIThread.RunJobs();
        }
        finally
        {
            feed.Stop();
        }
    }

    /// <summary>
    /// The update page with the given source. Taken before connecting: created for the first time,
    /// it starts a search that, without a meter, ends at once.
    /// </summary>
    private static async Task<UpdateMeterViewModel> Page(UpdateType type)
    {
        var page = AppHost.Get<UpdateMeterViewModel>();
        await Until(() => page.IsActionsAvailable && page.Status != string.Empty);
        page.SelectedUpdateType = page.UpdateTypes.First(t => t.UpdateType == type);
        return page;
    }

    /// <summary>
    /// Connects and waits for the passport read that follows (the search sends its versions and serial).
    /// </summary>
    private static async Task<Meter> ConnectAsync()
    {
        var before = MeterManager.Instance.LastPassportInformation;
        var meter = await AppHost.ConnectTcpAsync();
        await Until(() => MeterManager.Instance.LastPassportInformation != before);
        return meter;
    }

    private static string? Passport(SpodesObject item) =>
        MeterManager.Instance.LastPassportInformation?.FirstOrDefault(x => x.SpodesObj == item)?.Value;

    private static async Task Until(Func<bool> done)
    {
        for (var i = 0; i < 200 && !done(); i++)
        {
            await Task.Delay(25);
        }
        Assert.True(done());
    }

    /// <summary>
    /// An offline package as OfflineUpdateFinder reads it: a ZIP with the finder's password holding
    /// manifest.json and the PU image, offered to meters up to PU 1.2.x.
    /// </summary>
    private static void WriteOfu(string path, string puHex)
    {
        var manifest = $$"""
            {"Records": [{"Id": "nme-file", "Title": "PU {{NewPu}} from file", "PuFirmware": "pu.hex", "Priority": 1,
              "SerialRange": "[1,99999999]", "MaxPuVersion": "1.2.255.255"}]}
            """;
        using var zip = new ZipOutputStream(File.Create(path)) { Password = "<zip-password>" };
        foreach (var (name, text) in new[] { ("manifest.json", manifest), ("pu.hex", puHex) })
        {
            zip.PutNextEntry(new ZipEntry(name));
            zip.Write(Encoding.UTF8.GetBytes(text));
        }
    }
}
