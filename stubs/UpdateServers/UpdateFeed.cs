// Stand-in for the application's update feed (UpdateHelper's appcast on https://updates.example), a server that can't be had here.
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace UpdateServers;

/// <summary>
/// Serves the appcast UpdateHelper reads (any path ending in appcast.xml) over https: an RSS feed
/// with one item of the given version, whose enclosure points at an installer beside the feed.
/// The host name must resolve to 127.0.0.1 and the certificate must be trusted (see .ci/run).
/// </summary>
public class UpdateFeed : HttpStandIn
{
    public const int DefaultPort = 443;

    /// <summary>
    /// Where .ci/run puts the certificate for updates.example (also the trusted one) and its key.
    /// </summary>
    public const string DefaultCertificatePath = "/usr/local/share/ca-certificates/prinofen-updates.crt";

    public const string DefaultKeyPath = "/etc/ssl/private/prinofen-updates.key";

    public UpdateFeed(string version, X509Certificate2 certificate, int port = DefaultPort) : base(port, certificate)
    {
        Version = version;
    }

    public string Version { get; }

    public static X509Certificate2 LoadCertificate(string certificatePath = DefaultCertificatePath, string keyPath = DefaultKeyPath) =>
        X509Certificate2.CreateFromPemFile(certificatePath, keyPath);

    protected override Response Answer(Request request)
    {
        if (!request.Path.EndsWith("/appcast.xml"))
            return Response.NotFound;

        var folder = request.Path[..(request.Path.LastIndexOf('/') + 1)];
        var feed = $"""
            <?xml version="1.0" encoding="utf-8"?>
            <rss version="2.0" xmlns:sparkle="http://www.andymatuschak.org/xml-namespaces/sparkle">
              <channel>
                <title>PrinoFen</title>
                <item>
                  <title>PrinoFen {Version}</title>
                  <pubDate>{DateTime.UtcNow:R}</pubDate>
                  <enclosure url="https://{request.Host}{folder}PrinoFen-{Version}.zip" sparkle:version="{Version}" length="0" type="application/octet-stream" />
                </item>
              </channel>
            </rss>
            """;
        return new Response(200, "application/xml; charset=utf-8", Encoding.UTF8.GetBytes(feed));
    }
}
