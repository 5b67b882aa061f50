/*
 * Starts the instrument stub script under python3, telling it to link COM<port> in the program
 * folder and to use the given units, and ends it on Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace GalnoNex.Tests
{
    /// <summary>The simulated instrument of stubs/instrument on a pty, linked as COM&lt;port&gt; in the program folder.</summary>
    public sealed class Instrument : IDisposable
    {
        private readonly Process process;

        public Instrument(int port, string units)
        {
            string stubs = Path.GetFullPath(Path.Combine(ShellFixture.ProgramFolder, "..", "stubs", "instrument"));
            string link = Path.Combine(ShellFixture.ProgramFolder, "COM" + port);
            process = Process.Start(new ProcessStartInfo("python3", $"\"{stubs}/instrument.py\" --link \"{link}\" --units {units}") { UseShellExecute = false });
            // Waits up to 100 × 100 ms, 10 s, for the link to appear, and returns even if it never
            // does.
            for (int i = 0; i < 100 && !File.Exists(link); i++) Thread.Sleep(100);
        }

        public void Dispose()
        {
            // Kills the process only if it is still running, then waits for it to exit either way.
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }
    }
}
