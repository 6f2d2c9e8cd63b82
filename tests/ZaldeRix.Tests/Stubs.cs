using System;
using System.Diagnostics;
using System.IO;

namespace ZaldeRix.Tests
{
    /// <summary>Starts the stand-ins of stubs/ that are servers rather than commands on PATH.</summary>
    internal static class Stubs
    {
        /// <summary>
        /// Walks up from the test output folder, so the nearest ancestor holding stubs/name wins;
        /// reaching the root without one throws.
        /// </summary>
        public static string Folder(string name)
        {
            for (DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); folder != null; folder = folder.Parent)
            {
                string candidate = Path.Combine(folder.FullName, "stubs", name);
                if (Directory.Exists(candidate))
                    return candidate;
            }
            throw new DirectoryNotFoundException("stubs/" + name);
        }

        /// <summary>The weather stand-in on a free loopback port; its base address is the first line it prints.</summary>
        public static Process StartWeather(out string baseAddress)
        {
            Process server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Folder("weather"), "weather_server.py") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the server prints its first line, and is null if it exits without
            // printing.
            baseAddress = server.StandardOutput.ReadLine();
            return server;
        }
    }
}
