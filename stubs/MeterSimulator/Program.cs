// Stand-in for an electricity meter (a device): console start of the meter simulator.
namespace MeterSimulator;

internal static class Program
{
    private static async Task<int> Main(string[] args)
    {
        if (args.Contains("--help"))
        {
            Console.WriteLine(SimulatorOptions.Usage);
            return 0;
        }

        SimulatorOptions options;
        Meter meter;
        try
        {
            options = SimulatorOptions.Parse(args);
            meter = new Meter(options);
            meter.Start();
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            Console.Error.WriteLine(SimulatorOptions.Usage);
            return 1;
        }

        Console.WriteLine($"Meter stand-in (NME) with {meter.Store.Count} objects");
        Console.WriteLine(options.Describe());
        if (meter.Port != 0)
            Console.WriteLine($"Listening on 127.0.0.1:{meter.Port}. Ctrl+C stops.");

        var stop = new TaskCompletionSource();
        Console.CancelKeyPress += (_, e) =>
        {
            e.Cancel = true;
            stop.TrySetResult();
        };
        AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();
        await stop.Task;
        meter.Stop();
        return 0;
    }
}
