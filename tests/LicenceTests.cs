/*
 * Runs the installed program as a separate Mono process and checks the licence messages it traces.
 * Start launches it in the program folder with stderr redirected and Mono's trace listener pointed
 * at the error stream. Said then scans stderr for a phrase and ends the process in every case, so
 * a waiting message box does not leave it running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace GalnoNex.Tests
{
    /// <summary>The program as a user starts it: GalnoNex.exe under Mono, its refusals read from its trace on stderr.</summary>
    [Collection("Shell")]
    public class LicenceTests
    {
        private static readonly string Installed = Path.Combine(ShellFixture.ProgramFolder, "license.fvl");

        private static Process Start(string args)
        {
            var info = new ProcessStartInfo("mono", "GalnoNex.exe " + args)
            {
                WorkingDirectory = ShellFixture.ProgramFolder,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };
            // Setting MONO_TRACE_LISTENER to Console.Error makes Mono send Trace output to stderr,
            // where Said reads it.
            info.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Error";
            return Process.Start(info);
        }

        /// <summary>Reads the program's stderr until a line holds text, then ends the program (its message box waits for a user).</summary>
        private static string Said(Process p, string text)
        {
            try
            {
                // ReadLine returns null at end of stream, so a null result means the process
                // exited without printing the text.
                for (string line; (line = p.StandardError.ReadLine()) != null;)
                    if (line.Contains(text)) return line;
                return null;
            }
            finally
            {
                if (!p.HasExited) p.Kill();
                p.WaitForExit();
            }
        }

        [Fact]
        public void WithoutALicenceTheProgramSaysSoAndDoesNotStart()
        {
            Assert.NotNull(Said(Start(""), "No license was found"));
        }

        [Fact]
        public void DashLInstallsTheFileAndAFileThatIsNoLicenceIsRefused()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "not a licence");
            try
            {
                // The path follows -l with no space; the loop waits up to 300 × 100 ms, 30 s, for
                // license.fvl, which must hold exactly the text written.
                Process install = Start("-l" + file);
                for (int i = 0; i < 300 && !File.Exists(Installed); i++) Thread.Sleep(100);
                if (!install.HasExited) install.Kill();
                Assert.Equal("not a licence", File.ReadAllText(Installed));

                // A plain start must then report the installed file as unreadable.
                Assert.NotNull(Said(Start(""), "The license file could not be read"));
            }
            finally
            {
                // Removing the installed licence leaves the program folder without one for the
                // other tests.
                File.Delete(Installed);
                File.Delete(file);
            }
        }
    }
}
