// Stand-in for the update servers (no such servers can be had here): a minimal HTTP/1.1 server on 127.0.0.1.
using System.Collections.Specialized;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;

namespace UpdateServers;

/// <summary>
/// One GET request as the stand-ins see it: the path, the decoded query and the Host header.
/// </summary>
public record Request(string Path, NameValueCollection Query, string Host);

/// <summary>
/// The status code, content type and body of an answer.
/// </summary>
public record Response(int Status, string ContentType, byte[] Body)
{
    public static Response NotFound { get; } = Text(404, "not found");

    public static Response BadRequest { get; } = Text(400, "bad request");

    public static Response Text(int status, string text) => new(status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
}

/// <summary>
/// Listens on 127.0.0.1 and serves one request per connection: reads the request line and the
/// headers, asks <see cref="Answer"/> and closes. With a certificate the connection is TLS (https).
/// </summary>
public abstract class HttpStandIn
{
    private readonly int _port;
    private readonly X509Certificate2? _certificate;
    private readonly CancellationTokenSource _stop = new();
    private TcpListener? _listener;

    protected HttpStandIn(int port, X509Certificate2? certificate)
    {
        _port = port;
        _certificate = certificate;
    }

    /// <summary>
    /// The port listened on, once started.
    /// </summary>
    public int Port { get; private set; }

    public void Start()
    {
        _listener = new TcpListener(IPAddress.Loopback, _port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _ = Accept();
    }

    public void Stop()
    {
        _stop.Cancel();
        _listener?.Stop();
    }

    protected abstract Response Answer(Request request);

    private async Task Accept()
    {
        while (!_stop.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                client = await _listener!.AcceptTcpClientAsync(_stop.Token);
            }
            catch (Exception) when (_stop.IsCancellationRequested)
            {
                return;
            }
            _ = Serve(client);
        }
    }

    private async Task Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                Stream stream = client.GetStream();
                if (_certificate != null)
                {
                    var tls = new SslStream(stream);
                    await tls.AuthenticateAsServerAsync(_certificate);
                    stream = tls;
                }

                var head = await ReadHead(stream);
                var lines = head.Split("\r\n");
                var parts = lines[0].Split(' ');
                var host = lines.Skip(1).FirstOrDefault(l => l.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))?[5..].Trim() ?? "localhost";
                var target = new Uri(new Uri("http://" + host), parts.Length > 1 ? parts[1] : "/");
                var response = parts[0] == "GET"
                    ? Answer(new Request(target.AbsolutePath, HttpUtility.ParseQueryString(target.Query), host))
                    : Response.Text(405, "only GET");
                Console.WriteLine($"{lines[0]} -> {response.Status}");

                var header = $"HTTP/1.1 {response.Status} {Reason(response.Status)}\r\nContent-Type: {response.ContentType}\r\n" +
                             $"Content-Length: {response.Body.Length}\r\nConnection: close\r\n\r\n";
                await stream.WriteAsync(Encoding.ASCII.GetBytes(header));
                await stream.WriteAsync(response.Body);
                await stream.FlushAsync();
            }
            catch (Exception e) when (e is IOException or SocketException or System.Security.Authentication.AuthenticationException)
            {
                Console.WriteLine($"Connection dropped: {e.Message}");
            }
        }
    }

    /// <summary>
    /// The request line and headers, up to the empty line that ends them.
    /// </summary>
    private static async Task<string> ReadHead(Stream stream)
    {
        var head = new List<byte>();
        var one = new byte[1];
        while (head.Count < 4 || head[^4] != '\r' || head[^3] != '\n' || head[^2] != '\r' || head[^1] != '\n')
        {
            if (await stream.ReadAsync(one) == 0)
                throw new IOException("the request ended before its headers did");
            head.Add(one[0]);
        }
        return Encoding.ASCII.GetString(head.ToArray(), 0, head.Count - 4);
    }

    private static string Reason(int status) => status switch
    {
        200 => "OK",
        400 => "Bad Request",
        404 => "Not Found",
        405 => "Method Not Allowed",
        _ => "Error",
    };
}
