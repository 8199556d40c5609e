// Stand-in for an electricity meter (a device): the simulated meter and its links.
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;

namespace MeterSimulator;

/// <summary>
/// One simulated meter. Start serves the link the options name: TCP on 127.0.0.1 (any number of
/// clients), a TCP connection dialled out (again after each hang-up), or a serial line with or
/// without the CSD modem dialogue.
/// </summary>
public class Meter
{
    private readonly CancellationTokenSource _stop = new();
    private TcpListener? _listener;

    public Meter(SimulatorOptions options)
    {
        Options = options;
        Store = new ObjectStore(this);
        Store.Load(options.DriverPath, options.SeedPath);
    }

    public SimulatorOptions Options { get; }

    /// <summary>
    /// The TCP port listened on, once started (the one the system chose when Options.Port is 0).
    /// </summary>
    public int Port { get; private set; }

    internal ObjectStore Store { get; }

    internal uint InvocationCounter { get; set; } = 1;

    internal bool PushRequested { get; set; }

    public void Start()
    {
        if (Options.Serial != null)
        {
            _ = ServeSerial();
        }
        else if (Options.Dial != null)
        {
            _ = Dial();
        }
        else
        {
            _listener = new TcpListener(IPAddress.Loopback, Options.Port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _ = Accept();
        }
    }

    public void Stop()
    {
        _stop.Cancel();
        _listener?.Stop();
    }

    private async Task Accept()
    {
        try
        {
            while (!_stop.IsCancellationRequested)
            {
                var client = await _listener!.AcceptTcpClientAsync(_stop.Token);
                _ = ServeClient(client);
            }
        }
        catch (Exception)
        {
            // Stopped.
        }
    }

    private async Task ServeClient(TcpClient client)
    {
        using (client)
        {
            Console.WriteLine($"Connected: {client.Client.RemoteEndPoint}");
            await Serve(client.GetStream(), false);
            Console.WriteLine("Disconnected");
        }
    }

    private async Task Dial()
    {
        var parts = Options.Dial!.Split(':');
        while (!_stop.IsCancellationRequested)
        {
            try
            {
                using var client = new TcpClient();
                await client.ConnectAsync(parts[0], int.Parse(parts[1]), _stop.Token);
                await ServeClient(client);
            }
            catch (Exception)
            {
                // Nobody listens yet; dial again below.
            }
            try
            {
                await Task.Delay(5000, _stop.Token);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    private async Task ServeSerial()
    {
        while (!_stop.IsCancellationRequested)
        {
            try
            {
                using var port = new SerialPort(Options.Serial!, 9600, Parity.None, 8, StopBits.One);
                port.Open();
                Console.WriteLine($"Serving {Options.Serial}");
                await Serve(port.BaseStream, Options.Modem);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{Options.Serial}: {ex.Message}");
            }
            try
            {
                await Task.Delay(1000, _stop.Token);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    private async Task Serve(Stream stream, bool modem)
    {
        var link = new MeterLink(stream, modem);
        link.Start(_stop.Token);
        await new HdlcServer(link, this).Run(_stop.Token);
    }
}
