/*
 * Puts a renamed device, two data logs, a script and a macro into the running shell, restarts it,
 * and checks that each is restored. Everything is added on the UI thread before shell.Restart.
 * Afterwards the device is looked up again by identifier, and both logs must point to that new
 * object rather than the one connected before. The database log, set to start automatically, must
 * write rows to a fresh MySQL table, which is dropped at the end. The logs, script and macro are
 * then removed from their lists.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoNex.DalvaTor;
using GalnoNex.DalvaTor.WorkItems;
using GalnoNex.DataLoggingModule;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.Measurement;
using GalnoNex.MacroModule;
using GalnoNex.ScriptingModule;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Xunit;

namespace GalnoNex.Tests
{
    [Collection("Shell")]
    public class RestartTests
    {
        private readonly ShellFixture shell;

        public RestartTests(ShellFixture shell) { this.shell = shell; }

        /// <summary>
        /// Single throws unless exactly one root work item has type T.
        /// </summary>
        private T Module<T>() where T : WorkItem => shell.Root.WorkItems.Select(w => w.Value).OfType<T>().Single();

        [Fact]
        public void DevicesLogsScriptsAndMacrosAreThereAgainAfterARestart()
        {
            DalvaTor.DalvaTor a = DeviceTests.Connect(shell, "A");
            var logs = ShellTests.Controller<GalnoNex.DataLoggingModule.ModuleController>(shell);
            var spaced = new TextDataLog { Name = "kept", Type = LogType.TextSpaceDelimited, Delimiter = " ", FilePath = "/tmp/kept.txt" };
            // Both logs take only Pressure from device A.
            spaced.AddDataSource(a, new ParameterTypeList(new[] { ParameterType.Pressure }));
            // Fills the MySQL connection template from the module's settings with a local server
            // on port 3306.
            string connection = string.Format(GalnoNex.DataLoggingModule.Properties.Settings.Default.ConnectionStringMySQL, "localhost", "3306", "galnonex", "galnonex", "galnonex", "");
            // The table name carries the first 8 hex digits of a new GUID, so each run writes a
            // table of its own.
            string table = "kept" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            var database = new DatabaseDataLog { Name = "kept in db", Type = LogType.MySQLDatabase, ConnectionString = connection, DatabaseTable = table, StartStop = StartStop.Auto };
            database.AddDataSource(a, new ParameterTypeList(new[] { ParameterType.Pressure }));
            shell.OnUi(() =>
            {
                var devices = Module<ControlledWorkItem<DalvaTor.ModuleController>>();
                devices.Controller.OnModifyDevice(this, new DataEventArgs<DalvaTor.DalvaTor>(a));
                devices.Items.Get<ModifyDeviceWorkItem>("Modify" + a.WorkItemIdentifier).Items.Select(i => i.Value).OfType<ModifyDeviceViewPresenter>().Single().SaveDevice("Line 1");
                logs.dataLogs.Add(spaced);
                logs.dataLogs.Add(database);
                ((List<Script>)Module<ControlledWorkItem<GalnoNex.ScriptingModule.ModuleController>>().State["Scripts"]).Add(new Script { Name = "kept script" });
                ((List<Macro>)Module<ControlledWorkItem<GalnoNex.MacroModule.Controller.ModuleController>>().State["Macros"]).Add(new Macro { name = "kept macro", work_item_names = new List<string> { "kept" } });
            });

            shell.Restart();

            // NotSame shows that A@COM3 is a new object after the restart; it must still carry the
            // saved name and poll again.
            IDevice again = ((List<IDevice>)shell.Root.State["Devices"]).Single(d => d.WorkItemIdentifier == "A@COM3");
            Assert.NotSame(a, again);
            Assert.Equal("Line 1", again.Name);
            DeviceTests.NextPoll(again, p => true);

            // The controller is fetched again so the checks run against the logs loaded after the
            // restart.
            logs = ShellTests.Controller<GalnoNex.DataLoggingModule.ModuleController>(shell);
            var kept = (TextDataLog)logs.dataLogs.Single(l => l.Name == "kept");
            // Same checks reference identity, so the restored source must be bound to the device
            // created after the restart.
            Assert.Same(again, kept.GetDataSources().Single().Device);
            Assert.Equal(" ", kept.Delimiter);
            var keptInDb = (DatabaseDataLog)logs.dataLogs.Single(l => l.Name == "kept in db");
            Assert.Same(again, keptInDb.GetDataSources().Single().Device);
            using (var db = new System.Data.Odbc.OdbcConnection(connection))
            {
                db.Open();
                try
                {
                    // It started by itself and writes its source's polls.
                    ShellFixture.Wait(() => System.Convert.ToInt32(new System.Data.Odbc.OdbcCommand("SELECT COUNT(*) FROM " + table, db).ExecuteScalar()) > 0 ? "rows" : null, 15);
                }
                finally
                {
                    // Logging stops before the table is dropped, and the drop runs even if the
                    // wait failed.
                    keptInDb.StopLogging();
                    new System.Data.Odbc.OdbcCommand("DROP TABLE IF EXISTS " + table, db).ExecuteNonQuery();
                }
            }
            Assert.Contains((List<Script>)Module<ControlledWorkItem<GalnoNex.ScriptingModule.ModuleController>>().State["Scripts"], s => s.Name == "kept script");
            Assert.Contains(shell.OnUi(() => shell.Shell.MacroMenu.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Select(i => i.Text).ToList()), t => t == "kept macro");

            shell.OnUi(() =>
            {
                // Removes every log whose name starts with "kept", which covers both, then the
                // script and the macro.
                logs.dataLogs.RemoveAll(l => l.Name.StartsWith("kept"));
                ((List<Script>)Module<ControlledWorkItem<GalnoNex.ScriptingModule.ModuleController>>().State["Scripts"]).RemoveAll(s => s.Name == "kept script");
                ((List<Macro>)Module<ControlledWorkItem<GalnoNex.MacroModule.Controller.ModuleController>>().State["Macros"]).RemoveAll(m => m.name == "kept macro");
            });
        }
    }
}
