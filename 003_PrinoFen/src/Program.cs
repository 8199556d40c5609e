/*
 * Entry point of the Avalonia desktop app: builds an AppBuilder for App with platform detection,
 * Inter font and trace logging, then runs it.
 */
using System;
using Avalonia;

namespace PrinoFen;

internal static class Program
{
    [STAThread]
    public static void Main(string[] args) => BuildAvaloniaApp()
        .StartWithClassicDesktopLifetime(args);

    /// <summary>
    /// Also used by the visual designer.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .LogToTrace();
}
