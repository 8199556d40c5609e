/*
 * Resolves the program's own directory, a per-user data directory under the platform's
 * ApplicationData folder, and its Logs subfolder. Each property read recomputes its path, and
 * nothing is cached. The Init methods create these directories on demand.
 */
using System;
using System.IO;
using System.Reflection;

namespace PrinoFen.Helpers;
    
public static class PathHelper
{
    public static string AppDir
    {
        get
        {
            var directoryName = Assembly.GetExecutingAssembly().Location;
            return Path.GetDirectoryName(directoryName);
        }
    }

    public static string AppDataDir
    {
        get
        {
            // Create: on Linux a missing ~/.config would otherwise give an empty path, i.e. the
            // working directory.
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
                Environment.SpecialFolderOption.Create), "PrinoFen");
            return folder;
        }
    }
    
    public static string LogDir
    {
        get
        {
            var folderName = Path.Combine(AppDataDir, "Logs");
            return folderName;
        }
    }

    /// <summary>
    /// Creates the data folder before its Logs child. Both steps skip directories that already
    /// exist, so calling this more than once is harmless.
    /// </summary>
    public static void InitLogFolder()
    {
        InitAppDataFolder();

        if (!Directory.Exists(LogDir))
        {
            Directory.CreateDirectory(LogDir);
        }
    }

    public static void InitAppDataFolder()
    {
        if (!Directory.Exists(AppDataDir))
        {
            Directory.CreateDirectory(AppDataDir);
        }
    }
}
