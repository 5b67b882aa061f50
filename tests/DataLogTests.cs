/*
 * Drives the data logging module against two simulated instruments, A and B, which are connected
 * for each test through DeviceTests.Connect and the ShellFixture shared by the "Shell" collection.
 * Each test writes into its own temporary folder, which Dispose deletes with everything in it.
 * Text logs are built with TextLog, read back with Lines, and waited on with Until, which hands a
 * condition to ShellFixture.Wait. The tests cover starting logs from the Data Logs window, saving
 * a split schedule from the New Log window, database logging over ODBC, starts driven by alarms
 * and schedules, and splits by size and by time. Logs that reach the shared controller are taken
 * out of controller.dataLogs, and the others are stopped or disposed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalnoNex.DataLoggingModule;
using GalnoNex.DataLoggingModule.WorkItems;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.Measurement;
using Xunit;

namespace GalnoNex.Tests
{
    /// <summary>Data logs of the simulated instruments' polls.</summary>
    [Collection("Shell")]
    public class DataLogTests : IDisposable
    {
        private readonly ShellFixture shell;
        /// <summary>
        /// A fresh folder per test instance, named with a GUID, so files left by one test never
        /// satisfy another test's File.Exists or Directory.GetFiles checks.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "galnonex-logs-" + Guid.NewGuid().ToString("N"));
        private readonly DalvaTor.DalvaTor a, b;

        /// <summary>
        /// xUnit builds this class once per test, so the folder is created and both devices are
        /// connected before every test.
        /// </summary>
        public DataLogTests(ShellFixture shell)
        {
            this.shell = shell;
            Directory.CreateDirectory(folder);
            a = DeviceTests.Connect(shell, "A");
            b = DeviceTests.Connect(shell, "B");
        }

        /// <summary>
        /// Deletes the folder recursively, with every log file in it.
        /// </summary>
        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// Extension and LogType follow the delimiter: TextLog("flow", ",") gives folder/flow.csv
        /// as TextDelimited, and any other delimiter gives a .txt file as TextSpaceDelimited.
        /// NameInSeries is on, which is why Lines reads numbered files.
        /// </summary>
        private TextDataLog TextLog(string name, string delimiter, StartStop startStop = StartStop.Manual) => new TextDataLog
        {
            Name = name,
            FilePath = Path.Combine(folder, name + (delimiter == "," ? ".csv" : ".txt")),
            Delimiter = delimiter,
            Type = delimiter == "," ? LogType.TextDelimited : LogType.TextSpaceDelimited,
            StartStop = startStop,
            NameInSeries = true
        };

        private static ParameterTypeList Types(params ParameterType[] types) => new ParameterTypeList(types);

        /// <summary>
        /// Hands ShellFixture.Wait a function that gives the description once the condition holds
        /// and null before that, together with the time limit in seconds.
        /// </summary>
        private static void Until(Func<bool> condition, int seconds, string what) =>
            ShellFixture.Wait(() => condition() ? what : null, seconds);

        /// <summary>
        /// Reads a numbered file of the series: for the log "flow" and series 1 this is
        /// folder/flow_1.csv, not the FilePath given in TextLog.
        /// </summary>
        private string[] Lines(TextDataLog log, int series = 1) =>
            File.ReadAllLines(Path.Combine(folder, log.Name + "_" + series + Path.GetExtension(log.FilePath)));

        [Fact]
        public void TextAndCsvLogsOfTwoDevicesStartFromTheDataLogsWindowAndWriteAHeaderAndOneRowPerPoll()
        {
            var controller = ShellTests.Controller<ModuleController>(shell);
            // Finds the Data Logs window by its title among the shell's dock controls.
            var window = (ListDockableWindow)shell.OnUi(() => shell.Shell.WindowManager.DockControls.Single(w => w.Text == "Data Logs"));
            ListBox list = shell.OnUi(() => window.Controls.OfType<ListBox>().Single());
            // Clicks a toolbar button chosen by its text, as a user would.
            Action<string> press = text => window.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
            foreach (TextDataLog log in new[] { TextLog("spaced", " "), TextLog("flow", ",") })
            {
                // Both devices are added to the log here, while the editor's list below gets only
                // A; the checks after logging still expect rows from B and a Volumetric Flow
                // column.
                log.AddDataSource(a, Types(ParameterType.Pressure, ParameterType.MassFlow));
                log.AddDataSource(b, Types(ParameterType.Pressure, ParameterType.VolumetricFlow));
                shell.OnUi(() =>
                {
                    // New opens an empty window each time, though the last one was filled and saved.
                    press("New");
                    NewDataLogWorkItem editor = controller.WorkItem.Items.Get<NewDataLogWorkItem>("NewLog");
                    NewDataLogView view = editor.Items.Select(i => i.Value).OfType<NewDataLogView>().Single();
                    TextBox name = ShellFixture.All(view).OfType<TextBox>().Single(t => t.Name == "LogName");
                    ListView sources = ShellFixture.All(view).OfType<ListView>().Single();
                    Assert.Equal("", name.Text);
                    Assert.Empty(sources.Items);
                    name.Text = log.Name;
                    sources.Items.Add(new ListViewItem(a.Name) { Tag = a });
                    // Saves through the presenter that owns this view, passing it the prepared log
                    // and the view's form.
                    editor.Items.Select(i => i.Value).OfType<NewDataLogViewPresenter>().Single(p => p.View == view).SaveLog(log, view.FindForm());
                    press("Refresh");
                    list.SelectedItem = log;
                    // OnDoubleClick is protected, so it is called through reflection; in WinForms
                    // it raises the DoubleClick event as a real double-click would, and the
                    // asserts that follow expect this to start the selected log.
                    typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
                });
                try
                {
                    Assert.True(log.isLogging);
                    // Exactly one status strip item names the log's first file, which is the log
                    // name followed by _1.
                    Assert.Single(shell.OnUi(() => shell.Shell.MainStatusStrip.Items.Cast<ToolStripItem>().Where(i => i.Text.StartsWith("Logging " + log.Name + "_1")).ToList()));
                    // Waits up to 15 s for at least two rows from A and one row from B in the
                    // first file.
                    Until(() => Lines(log).Count(l => l.StartsWith(a.Name)) >= 2 && Lines(log).Any(l => l.StartsWith(b.Name)), 15, "rows of both devices");
                }
                finally
                {
                    // A second double-click stops the log, and removing it from
                    // controller.dataLogs keeps it away from later tests that share the
                    // controller; both steps sit in finally, so a failed wait still cleans up.
                    shell.OnUi(() => list.GetType().GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty }));
                    shell.OnUi(() => controller.dataLogs.Remove(log));
                }
                Assert.False(log.isLogging);
                string d = log.Delimiter;
                string[] lines = Lines(log);
                // The header lists each parameter of the two sources once, in the order Pressure,
                // Mass Flow, Volumetric Flow, followed by Date and Time.
                Assert.Equal($"Identifier{d}Pressure{d}Mass Flow{d}Volumetric Flow{d}Date{d}Time", lines[0]);
                // Splits on the delimiter's single character. B logs no mass flow, so its six
                // fields are the identifier, a pressure above 10, an empty Mass Flow, a volumetric
                // flow above 0, the date and the time.
                string[] row = lines.First(l => l.StartsWith(b.Name)).Split(d[0]);
                Assert.Equal(6, row.Length);
                Assert.True(double.Parse(row[1]) > 10);
                Assert.Equal("", row[2]);
                Assert.True(double.Parse(row[3]) > 0);
                // Once the log has stopped, its item must also be gone from the status strip.
                Assert.DoesNotContain(shell.OnUi(() => shell.Shell.MainStatusStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()), t => t.StartsWith("Logging " + log.Name));
            }
        }

        [Fact]
        public void TheNewLogWindowSavesADailySplitAtItsCheckedHour()
        {
            var controller = ShellTests.Controller<ModuleController>(shell);
            IDataLog saved = shell.OnUi(() =>
            {
                // The NewLog work item may already exist from an earlier press of New; otherwise
                // it is added here.
                NewDataLogWorkItem editor = controller.WorkItem.Items.Get<NewDataLogWorkItem>("NewLog") ?? controller.WorkItem.Items.AddNew<NewDataLogWorkItem>("NewLog");
                editor.Show(controller.WorkItem.Workspaces["MainWorkspace"]);
                List<Control> all = ShellFixture.All(editor.Items.Select(i => i.Value).OfType<NewDataLogView>().Single());
                Func<string, Control> named = name => all.Single(c => c.Name == name);
                // Controls are found by Name; the indexes chosen in the combos, radioButton3 and
                // the TimeList check decide the split settings asserted below.
                named("LogName").Text = "daily";
                ((ComboBox)named("FileTypeCombo")).SelectedIndex = 1;
                named("PathText").Text = folder;
                named("FileNameText").Text = "daily";
                ((RadioButton)named("radioButton3")).Checked = true;
                ((ComboBox)named("ScheduleCombo")).SelectedIndex = 1;
                ((CheckedListBox)named("TimeList")).SetItemChecked(6, true);
                var source = new ListViewItem(a.Name) { Tag = a };
                // Unlike in the first test, the source row here carries a Pressure parameter list
                // in the Tag of a sub-item.
                source.SubItems.Add(new ListViewItem.ListViewSubItem(source, "Pressure") { Tag = Types(ParameterType.Pressure) });
                all.OfType<ListView>().Single().Items.Add(source);
                // The test expects Save to put the log into controller.dataLogs, where Single then
                // finds it by name.
                all.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                return controller.dataLogs.Single(l => l.Name == "daily");
            });
            // The log is removed before the asserts, so a failing assert does not leave it in the
            // shared controller.
            shell.OnUi(() => controller.dataLogs.Remove(saved));
            Assert.Equal(SplitType.ScheduleHourly, ((TextDataLog)saved).SplitType);
            // TimeList item 6 was checked, and the expected split time is 360, which is six times
            // sixty.
            Assert.Equal(new[] { 360 }, ((TextDataLog)saved).SplitTimes);
        }

        [Fact]
        public void ADatabaseLogInsertsRowsIntoMariaDb()
        {
            // Eight hex digits of a GUID give each run a table name of its own.
            string table = "log" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Fills the format of the ConnectionStringMySQL setting with the six values for the
            // local test database.
            string connection = string.Format(GalnoNex.DataLoggingModule.Properties.Settings.Default.ConnectionStringMySQL, "localhost", "3306", "galnonex", "galnonex", "galnonex", "");
            var log = new DatabaseDataLog { Name = table, Type = LogType.MySQLDatabase, ConnectionString = connection, DatabaseTable = table };
            // SetPoint is logged as well, but the read-back below checks only the device name,
            // pressure, mass flow and Temperature.
            log.AddDataSource(a, Types(ParameterType.Pressure, ParameterType.MassFlow, ParameterType.SetPoint));
            using (var db = new OdbcConnection(connection))
            {
                db.Open();
                try
                {
                    // Stopped and started again, it gets rows both times.
                    int before = 0;
                    // Two rounds of start, 3.5 s of logging, and stop; each round must raise the
                    // row count by at least two over the count left by the round before, so a
                    // restart that writes nothing fails.
                    foreach (int start in new[] { 1, 2 })
                    {
                        log.StartLogging();
                        Thread.Sleep(3500);
                        log.StopLogging();
                        int now = Convert.ToInt32(new OdbcCommand("SELECT COUNT(*) FROM " + table, db).ExecuteScalar());
                        Assert.True(now >= before + 2, start + ": " + now + " rows after " + before);
                        before = now;
                    }
                    var rows = new OdbcCommand("SELECT DeviceName, Pressure, MassFlow, Temperature FROM " + table, db).ExecuteReader();
                    int count = 0;
                    while (rows.Read())
                    {
                        count++;
                        Assert.Equal(a.Name, rows.GetString(0));
                        Assert.True(double.Parse(rows.GetString(1)) > 10);
                        Assert.False(rows.IsDBNull(2));
                        // Temperature is not among the logged parameters, so that column must stay
                        // NULL, while MassFlow must be filled.
                        Assert.True(rows.IsDBNull(3));
                    }
                    rows.Close();
                    Assert.True(count >= 2, count + " rows");
                }
                finally { new OdbcCommand("DROP TABLE " + table, db).ExecuteNonQuery(); }
            }

            // A start that fails (the table name is no name the database takes) leaves logging off.
            var refused = new DatabaseDataLog { Name = "refused", Type = LogType.MySQLDatabase, ConnectionString = connection, DatabaseTable = "flow log" };
            Assert.ThrowsAny<Exception>(() => refused.StartLogging());
            Assert.False(refused.isLogging);
        }

        [Fact]
        public void AnAlarmStartsALogThatStopsAfterItsMinutesAndTheNextAlarmAppendsToItsFile()
        {
            TextDataLog log = TextLog("alarm", ",", StartStop.OnAlarm);
            log.NameInSeries = false;
            // AlarmMinutes 0.05 means 3 s of logging after the alarm. NameInSeries is off, and
            // lines expects a single alarm_* file across both rounds.
            log.AlarmMinutes = 0.05;
            log.AddDataSource(a, Types(ParameterType.Pressure));
            // A log that splits its file on every poll: the poll that stops it opens no new file.
            TextDataLog split = TextLog("split", ",", StartStop.OnAlarm);
            split.NameInSeries = false;
            split.AlarmMinutes = 0.05;
            split.SplitType = SplitType.Time;
            // 0.001 minutes is 0.06 s, so the split time has already passed by the next poll.
            split.SplitMinutes = 0.001;
            split.AddDataSource(a, Types(ParameterType.Pressure));
            MeasurementParameter pressure = a.MeasuredParameters.FindByType(ParameterType.Pressure);
            // Single fails if a second alarm file appears, so the second round has to append to
            // the first file.
            Func<string[]> lines = () => File.ReadAllLines(Directory.GetFiles(folder, "alarm_*").Single());
            string[] first = null;
            try
            {
                // With no alarm set, the log must not have started after 1.5 s.
                Thread.Sleep(1500);
                Assert.False(log.isLogging);
                foreach (int start in new[] { 1, 2 })
                {
                    // A high alarm value of 1 is expected to start both alarm logs; clearing it
                    // leaves them to run out their 3 s, and the stop is awaited for up to 10 s.
                    pressure.HighAlarmValue = new Alarm { value = 1 };
                    Until(() => log.isLogging, 5, "started by the alarm");
                    pressure.HighAlarmValue = null;
                    Until(() => !log.isLogging && !split.isLogging, 10, "stopped after its minutes");
                    // Keeps the file as it stood after the first round.
                    first = first ?? lines();
                }
                // After both logs have stopped, the test waits for one more poll of A and then
                // opens each split file with FileShare.None, which throws if a handle to that file
                // is still open.
                DeviceTests.NextPoll(a, p => true);
                foreach (string file in Directory.GetFiles(folder, "split_*"))
                    File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            }
            finally
            {
                // Clears the alarm and disposes both logs even when a wait has failed.
                pressure.HighAlarmValue = null;
                log.Dispose();
                split.Dispose();
            }
            Assert.True(first.Length >= 2);
            string[] both = lines();
            // The lines from the first round must stay unchanged at the start of the file, a
            // second header must follow from the second start, and at least one more row must come
            // after it.
            Assert.Equal(first, both.Take(first.Length));
            Assert.Equal(2, both.Count(l => l.StartsWith("Identifier")));
            Assert.True(both.Length > first.Length + 1);
        }

        [Fact]
        public void AScheduleStartsAndStopsALog()
        {
            TextDataLog log = TextLog("timed", ",", StartStop.Schedule);
            // The log starts 2 s from now and stops 5 s from now, once.
            log.StartStopSchedule = new LogSchedule { NextStart = DateTime.Now.AddSeconds(2), NextStop = DateTime.Now.AddSeconds(5), Repeat = SchedRepeat.Once };
            log.AddDataSource(a, Types(ParameterType.Pressure));
            try
            {
                Assert.False(log.isLogging);
                Until(() => log.isLogging, 10, "started by the schedule");
                Until(() => !log.isLogging, 10, "stopped by the schedule");
            }
            finally { log.Dispose(); }
            // The first file must hold the header and at least one row.
            Assert.True(Lines(log).Length >= 2);
        }

        [Fact]
        public void SizeAndMinutesSplitsOpenTheNextFile()
        {
            TextDataLog bySize = TextLog("size", ",");
            bySize.SplitType = SplitType.FileSize;
            // A limit of 300 bytes for the size log; the minutes log splits every 0.05 minutes,
            // which is 3 s.
            bySize.Split_Bytes = 300;
            TextDataLog byMinutes = TextLog("minutes", ",");
            byMinutes.SplitType = SplitType.Time;
            byMinutes.SplitMinutes = 0.05;
            foreach (TextDataLog log in new[] { bySize, byMinutes })
            {
                log.AddDataSource(a, Types(ParameterType.Pressure, ParameterType.MassFlow));
                log.StartLogging();
            }
            try
            {
                // Each split is awaited on its own for up to 20 s; size_3 shows that the size
                // split happens more than once.
                Until(() => File.Exists(Path.Combine(folder, "size_2.csv")), 20, "a second file by size");
                Until(() => File.Exists(Path.Combine(folder, "size_3.csv")), 20, "a third file by size");
                Until(() => File.Exists(Path.Combine(folder, "minutes_2.csv")), 20, "a second file by minutes");
                // The first file reached at least 300 bytes, so the split comes after the limit is
                // crossed, not before.
                Assert.True(new FileInfo(Path.Combine(folder, "size_1.csv")).Length >= 300);
            }
            finally
            {
                bySize.Dispose();
                byMinutes.Dispose();
            }
        }
    }
}
