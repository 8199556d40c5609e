// Stand-in for the application's update feed and the meter firmware server: console start of both.
using System.Security.Cryptography;

namespace UpdateServers;

/// <summary>
/// Reads the options that follow each flag, falling back to the defaults in the usage text, then
/// starts the https update feed and the firmware server. If any of the caught exceptions is thrown,
/// it prints the message and the usage and returns 1. Otherwise it waits for Ctrl+C or process
/// exit, then stops both and returns 0.
/// </summary>
internal static class Program
{
    private const string Usage = """
        dotnet run --project stubs/UpdateServers -- [options]
          --feed-version V   version the appcast offers (default 1.1.0; the app is 1.0.0.0)
          --pu-version V     main-unit firmware on offer (default 1.3.0.0)
          --mi-version V     measuring-module firmware on offer (default 1.0.1.0)
          --cert PATH        certificate of updates.example (default /usr/local/share/ca-certificates/prinofen-updates.crt)
          --key PATH         its private key (default /etc/ssl/private/prinofen-updates.key)
        The feed listens on 127.0.0.1:443 (https), the firmware server on 127.0.0.1:30990 (http);
        updates.example and firmware.example must resolve to 127.0.0.1 (.ci/run adds them to /etc/hosts).
        """;

    private static async Task<int> Main(string[] args)
    {
        if (args.Contains("--help"))
        {
            Console.WriteLine(Usage);
            return 0;
        }

        string Option(string name, string fallback)
        {
            var i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
        }

        UpdateFeed feed;
        FirmwareServer firmware;
        try
        {
            var certificate = UpdateFeed.LoadCertificate(
                Option("--cert", UpdateFeed.DefaultCertificatePath), Option("--key", UpdateFeed.DefaultKeyPath));
            feed = new UpdateFeed(Version.Parse(Option("--feed-version", "1.1.0")).ToString(), certificate);
            firmware = new FirmwareServer(Version.Parse(Option("--pu-version", "1.3.0.0")), Version.Parse(Option("--mi-version", "1.0.1.0")));
            feed.Start();
            firmware.Start();
        }
        catch (Exception e) when (e is FormatException or ArgumentException or IOException or CryptographicException or System.Net.Sockets.SocketException)
        {
            Console.Error.WriteLine(e.Message);
            Console.Error.WriteLine(Usage);
            return 1;
        }

        Console.WriteLine($"Update feed: https://updates.example/…/appcast.xml offers {feed.Version} (127.0.0.1:{feed.Port})");
        Console.WriteLine($"Firmware server: http://firmware.example:{firmware.Port} offers PU {firmware.PuVersion}, MI {firmware.MiVersion}");
        Console.WriteLine("Ctrl+C stops.");

        var stop = new TaskCompletionSource();
        Console.CancelKeyPress += (_, e) =>
        {
            e.Cancel = true;
            stop.TrySetResult();
        };
        AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();
        await stop.Task;
        feed.Stop();
        firmware.Stop();
        return 0;
    }
}
