/*
 * Runs scripts through the script window and checks their effect on device A, on the window's
 * output and on log files. The constructor connects A for each test. Press opens or reuses the
 * window for a script and clicks a button, and the tests then wait on text in the output box or on
 * the device's next poll. Command scripts are lists of timed method calls on a device identifier.
 * Code scripts are source that reaches devices and the Output, Log, Info and Wait names. Tests
 * that change A's set point return it to zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.Measurement;
using GalnoNex.ScriptingModule;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace GalnoNex.Tests
{
    /// <summary>Scripts run in their window against the simulated instruments.</summary>
    [Collection("Shell")]
    public class ScriptTests
    {
        private readonly ShellFixture shell;
        /// <summary>
        /// xUnit makes a new instance for each test, so A is connected again before each one.
        /// </summary>
        private readonly DalvaTor.DalvaTor a;

        public ScriptTests(ShellFixture shell)
        {
            this.shell = shell;
            a = DeviceTests.Connect(shell, "A");
        }

        /// <summary>
        /// Time is an offset in seconds within a pass, as the timings below rely on; the target
        /// defaults to A@COM3.
        /// </summary>
        private static ScriptCommand Command(double time, string method, string parameter, string device = "A@COM3") =>
            new ScriptCommand { Time = time, MethodName = method, ParameterString = parameter, TargetDeviceIdentifier = device };

        /// <summary>Opens the script's window as a double-click in the Scripts list does, and presses its button.</summary>
        private RichTextBox Press(Script script, string button)
        {
            var module = shell.Root.WorkItems.Select(w => w.Value).OfType<ControlledWorkItem<ModuleController>>().Single();
            return shell.OnUi(() =>
            {
                // The window work item is keyed by the script's identifier, so pressing twice on
                // one script reuses the same window, output box and runner.
                ScriptWorkItem window = module.Items.Get<ScriptWorkItem>(script.WorkItemIdentifier) ?? module.Items.AddNew<ScriptWorkItem>(script.WorkItemIdentifier);
                // The script is stored in the work item state before Show.
                window.State["Script"] = script;
                window.Show(module.Workspaces["MainWorkspace"]);
                ScriptView view = window.Items.Select(i => i.Value).OfType<ScriptView>().Single();
                List<Control> all = ShellFixture.All(view);
                all.OfType<Button>().Single(b => b.Text == button).PerformClick();
                return all.OfType<RichTextBox>().Single();
            });
        }

        private string Text(RichTextBox output) => shell.OnUi(() => output.Text);

        /// <summary>
        /// Reads the set point from the next poll, not from a stored value.
        /// </summary>
        private static double SetPoint(DalvaTor.DalvaTor device) =>
            DeviceTests.Value(DeviceTests.NextPoll(device, p => true), ParameterType.SetPoint);

        [Fact]
        public void ACommandScriptChangesTheSetPointAtItsOffsetsAndWritesItsCsvLogOnEveryPass()
        {
            string csv = Path.Combine(Path.GetTempPath(), "galnonex-script-" + Guid.NewGuid().ToString("N") + ".csv");
            var script = new Script { Name = "steps", Loops = 2, LogName = csv };
            // With offsets 0, 3 and 4, the set point is 2 at 1.5 s, becomes 6 at 3 s, and a row is
            // logged at 4 s; two loops give two rows.
            script.Commands.AddRange(new[] { Command(0, "ChangeSetPoint", "2"), Command(3, "ChangeSetPoint", "6"), Command(4, "Poll_Log", "") });
            try
            {
                RichTextBox output = Press(script, "Run");
                // Counts output lines that start with the given text.
                Func<string, int> count = start => Text(output).Split('\n').Count(l => l.StartsWith(start));
                Thread.Sleep(1500);
                Assert.Equal(2.0, SetPoint(a), 2);

                // Run pressed again while the second pass is running starts nothing.
                ShellFixture.Wait(() => count("Script completed") == 1 ? "first pass" : null, 15);
                Press(script, "Run");
                // Both passes must finish within 25 s, and exactly two "Script started" lines then
                // show the extra press started nothing.
                ShellFixture.Wait(() => count("Script completed") == 2 ? "done" : null, 25);
                Thread.Sleep(1000);
                Assert.Equal(2, count("Script started"));
                Assert.Equal(6.0, SetPoint(a), 2);
                Assert.Contains("command 2: ChangeSetPoint(6) on A@COM3", Text(output));

                // After the last pass the runner has closed its log.
                ShellFixture.Wait(() => { try { File.Open(csv, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close(); return "closed"; } catch (IOException) { return null; } }, 5);
                string[] lines = File.ReadAllLines(csv);
                Assert.Equal("Identifier,Pressure,Temperature,Volume,Mass,Set Point,Total,Gas,Date,Time", lines[0]);
                // A header plus one row per pass gives 3 lines; field 5 is Set Point, which reads
                // 6.0 because each row is logged at 4 s, after the change at 3 s.
                Assert.Equal(3, lines.Length);
                foreach (string row in lines.Skip(1))
                {
                    Assert.StartsWith(a.Name + ",", row);
                    Assert.Equal(6.0, double.Parse(row.Split(',')[5]), 2);
                }
            }
            finally
            {
                a.ChangeSetPoint(0);
                // The IOException on delete is ignored so cleanup cannot hide the test's own
                // result.
                try { File.Delete(csv); } catch (IOException) { }
            }
        }

        [Fact]
        public void AScriptLoopsUntilItIsStopped()
        {
            // A command that fails (its set point is no number) leaves the others and the loop running.
            var script = new Script { Name = "loops", Loops = 0, LoopWaitTime = 0.5 };
            // Loops of 0 with a 0.5 s LoopWaitTime keeps passes coming; at least three starts
            // within 15 s show the loop, and the set point ends at 1.
            script.Commands.AddRange(new[] { Command(0, "ChangeSetPoint", "one"), Command(0, "ChangeSetPoint", "1") });
            RichTextBox output = Press(script, "Run");
            ShellFixture.Wait(() => Text(output).Split('\n').Count(l => l.StartsWith("Script started")) >= 3 ? "looped" : null, 15);
            Assert.Equal(1.0, SetPoint(a), 2);
            Press(script, "Stop");
            ShellFixture.Wait(() => Text(output).Contains("Script cancelled") ? "stopped" : null, 10);
            // Once "Script cancelled" appears, the number of started passes must stay the same for
            // 1.5 s.
            int started = Text(output).Split('\n').Count(l => l.StartsWith("Script started"));
            Thread.Sleep(1500);
            Assert.Equal(started, Text(output).Split('\n').Count(l => l.StartsWith("Script started")));
            a.ChangeSetPoint(0);
        }

        [Fact]
        public void ACodeScriptCallsADeviceAndWritesToOutputAndItsLogAndRunsAgainAfterAStop()
        {
            string log = Path.Combine(Path.GetTempPath(), "galnonex-code-" + Guid.NewGuid().ToString("N") + ".csv");
            // The code refers to device A as A_COM3, sets 3.5, writes one output line and one
            // "row" log line, then loops every 100 ms until Info.Cancel is set, printing "looping"
            // once on its third turn.
            var script = new Script { Name = "code", LogName = log, EvaluationCode = "A_COM3.ChangeSetPoint(3.5);\nOutput.WriteLine('set ' + A_COM3.Name);\nLog.WriteLine('row');\nvar n = 0;\nwhile (!Info.Cancel) { n++; if (n == 3) Output.WriteLine('looping'); Wait(100); }" };
            Func<RichTextBox, int> looping = output => Text(output).Split('\n').Count(l => l.StartsWith("looping"));
            try
            {
                RichTextBox output = Press(script, "Run");
                ShellFixture.Wait(() => Text(output).Contains("set " + a.Name) ? "written" : null, 15);
                DeviceTests.NextPoll(a, p => Math.Abs(DeviceTests.Value(p, ParameterType.SetPoint) - 3.5) < 0.01);
                ShellFixture.Wait(() => looping(output) == 1 ? "looping" : null, 10);

                // Run pressed again while it runs starts no second script.
                Press(script, "Run");
                // A second copy of the code would reach its third turn well within 1000 ms and
                // print a second "looping", so the count must stay at 1.
                Thread.Sleep(1000);
                Assert.Equal(1, looping(output));

                // Stopped, the script has closed its log.
                Press(script, "Stop");
                // Right after Stop the log holds one "row"; the second run appends to it, so two
                // rows are found after the second Stop.
                Assert.Equal(1, File.ReadAllLines(log).Count(l => l == "row"));
                Press(script, "Run");
                ShellFixture.Wait(() => looping(output) == 2 ? "looping again" : null, 10);
                Press(script, "Stop");
                Assert.Equal(2, File.ReadAllLines(log).Count(l => l == "row"));

                // A script that does not compile says so.
                RichTextBox bad = Press(new Script { Name = "bad", EvaluationCode = "Output.WriteLine(;" }, "Run");
                Assert.Contains("Unable to run the script", Text(bad));
            }
            finally
            {
                a.ChangeSetPoint(0);
                File.Delete(log);
            }
        }

        [Fact]
        public void AuditFindsAMissingDeviceAndRepairPointsItAtItsOneReplacement()
        {
            var devices = new List<IDevice> { a, DeviceTests.Connect(shell, "B") };
            var script = new Script { Name = "moved" };
            // A@COM9 and Q@COM9 name no connected device; B@COM3 does.
            script.Commands.AddRange(new[] { Command(0, "Tare", "", "A@COM9"), Command(1, "Tare", "", "Q@COM9"), Command(2, "Tare", "", "B@COM3") });

            ScriptAuditResult audit = script.AuditScript(devices);
            Assert.False(audit.Success);
            Assert.Equal(new[] { "A@COM9", "Q@COM9" }, audit.FailedDevices.Select(f => f.FailedDevice));
            // A@COM9 gets A@COM3 as its replacement while Q@COM9 has none, so the script as a
            // whole cannot be repaired.
            Assert.Equal("A@COM3", audit.FailedDevices[0].Replacement);
            Assert.False(audit.CanBeRepaired);

            // Without the Q command every failed target has a replacement, and RepairScript
            // rewrites A@COM9 to A@COM3 while leaving B@COM3 as it was.
            script.Commands.RemoveAt(1);
            audit = script.AuditScript(devices);
            Assert.True(audit.CanBeRepaired);
            script.RepairScript(audit);
            Assert.Equal(new[] { "A@COM3", "B@COM3" }, script.Commands.Select(c => c.TargetDeviceIdentifier));
        }
    }
}
