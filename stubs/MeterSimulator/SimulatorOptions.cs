// Stand-in for an electricity meter (a device): command-line options and their defaults.
using System.Text;

namespace MeterSimulator;

/// <summary>
/// How the stand-in is reached and which secrets it accepts. Keys are changed at run time by the
/// key transfer method, passwords by the association objects.
/// </summary>
public class SimulatorOptions
{
    /// <summary>
    /// TCP port on 127.0.0.1; 0 lets the system pick a free one (see Meter.Port).
    /// </summary>
    public int Port { get; set; } = 4059;

    /// <summary>
    /// host:port to dial out to (the app's TCP-server mode) instead of listening.
    /// </summary>
    public string? Dial { get; set; }

    /// <summary>
    /// Serial device (one end of a socat pty pair) to serve instead of TCP.
    /// </summary>
    public string? Serial { get; set; }

    /// <summary>
    /// On the serial line, answer the AT dialogue of a CSD modem before carrying meter bytes.
    /// </summary>
    public bool Modem { get; set; }

    public string LowPassword { get; set; } = "12345678";

    public string HighPassword { get; set; } = "1234567812345678";

    public byte[] AesKey { get; set; } = Hex("000102030405060708090A0B0C0D0E0F");

    public byte[] AesAuthKey { get; set; } = Hex("D0D1D2D3D4D5D6D7D8D9DADBDCDDDEDF");

    public byte[] AesKek { get; set; } = Hex("000102030405060708090A0B0C0D0E0F");

    /// <summary>
    /// 64 bytes: the Kuznyechik encryption key (first 32) and authentication key (last 32), as the
    /// app's single Kuznyechik key field holds them.
    /// </summary>
    public byte[] KuznKey { get; set; } = Hex(string.Concat(Enumerable.Range(0, 64).Select(i => i.ToString("X2"))));

    /// <summary>
    /// 64 bytes: encryption half (first 32) and MAC half (last 32) of the Kuznyechik KEK.
    /// </summary>
    public byte[] KuznKek { get; set; } = Hex(string.Concat(Enumerable.Range(0, 64).Select(i => i.ToString("X2"))));

    public byte[] SystemTitle { get; set; } = Encoding.ASCII.GetBytes("NME00001");

    public string DriverPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Drivers", "NME", "Base.ipd");

    public string SeedPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "seed.json");

    /// <summary>
    /// Seconds between data-notifications pushed on an open link; 0 pushes only when PushSetup's
    /// push method is invoked.
    /// </summary>
    public int PushPeriod { get; set; }

    public static SimulatorOptions Parse(string[] args)
    {
        var o = new SimulatorOptions();
        for (int i = 0; i < args.Length; i++)
        {
            string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{args[i]} needs a value");
            switch (args[i])
            {
                case "--port": o.Port = int.Parse(Next()); break;
                case "--dial": o.Dial = Next(); break;
                case "--serial": o.Serial = Next(); break;
                case "--modem": o.Modem = true; break;
                case "--low-password": o.LowPassword = Next(); break;
                case "--high-password": o.HighPassword = Next(); break;
                case "--aes-key": o.AesKey = Hex(Next(), 16); break;
                case "--aes-auth-key": o.AesAuthKey = Hex(Next(), 16); break;
                case "--aes-kek": o.AesKek = Hex(Next(), 16); break;
                case "--kuzn-key": o.KuznKey = Hex(Next(), 64); break;
                case "--kuzn-kek": o.KuznKek = Hex(Next(), 64); break;
                case "--system-title": o.SystemTitle = Title(Next()); break;
                case "--driver": o.DriverPath = Next(); break;
                case "--seed": o.SeedPath = Next(); break;
                case "--push": o.PushPeriod = int.Parse(Next()); break;
                default: throw new ArgumentException($"Unknown option {args[i]}");
            }
        }
        return o;
    }

    public static string Usage =>
        "Options: --port N | --dial host:port | --serial /dev/pts/N [--modem]\n" +
        "         --low-password S --high-password S --aes-key HEX16 --aes-auth-key HEX16 --aes-kek HEX16\n" +
        "         --kuzn-key HEX64 --kuzn-kek HEX64 --system-title 8CHARS --driver PATH --seed PATH --push SECONDS";

    public string Describe()
    {
        var link = Serial != null ? $"serial {Serial}{(Modem ? " (CSD modem)" : "")}"
            : Dial != null ? $"dialling {Dial}" : $"TCP 127.0.0.1:{Port}";
        return $"Link:           {link}\n" +
               $"Low password:   {LowPassword}   (--low-password)\n" +
               $"High password:  {HighPassword}   (--high-password, HLS mechanism High)\n" +
               $"AES key:        {Convert.ToHexString(AesKey)}   (--aes-key, GMAC suite 0)\n" +
               $"AES auth key:   {Convert.ToHexString(AesAuthKey)}   (--aes-auth-key)\n" +
               $"AES KEK:        {Convert.ToHexString(AesKek)}   (--aes-kek)\n" +
               $"Kuzn key:       {Convert.ToHexString(KuznKey)}   (--kuzn-key, CMAC suite 3)\n" +
               $"Kuzn KEK:       {Convert.ToHexString(KuznKek)}   (--kuzn-kek)\n" +
               $"System title:   {Encoding.ASCII.GetString(SystemTitle)}   (--system-title)\n" +
               $"Driver:         {DriverPath}\n" +
               $"Seed:           {SeedPath}\n" +
               $"Push period:    {PushPeriod} s   (--push, 0 = only on the push method)";
    }

    private static byte[] Hex(string text, int length)
    {
        var bytes = Hex(text);
        if (bytes.Length != length)
            throw new ArgumentException($"{text} must be {length} bytes");
        return bytes;
    }

    private static byte[] Hex(string text) => Convert.FromHexString(text);

    private static byte[] Title(string text)
    {
        var bytes = Encoding.ASCII.GetBytes(text);
        if (bytes.Length != 8)
            throw new ArgumentException("The system title must be 8 characters");
        return bytes;
    }
}
