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

        private T Module<T>() where T : WorkItem => shell.Root.WorkItems.Select(w => w.Value).OfType<T>().Single();

        [Fact]
        public void DevicesLogsScriptsAndMacrosAreThereAgainAfterARestart()
        {
            DalvaTor.DalvaTor a = DeviceTests.Connect(shell, "A");
            var logs = ShellTests.Controller<GalnoNex.DataLoggingModule.ModuleController>(shell);
            var csv = new TextDataLog { Name = "kept", Type = LogType.TextDelimited, Delimiter = ",", FilePath = "/tmp/kept.csv" };
            csv.AddDataSource(a, new ParameterTypeList(new[] { ParameterType.Pressure }));
            string connection = string.Format(GalnoNex.DataLoggingModule.Properties.Settings.Default.ConnectionStringMySQL, "localhost", "3306", "galnonex", "galnonex", "galnonex", "");
            var database = new DatabaseDataLog { Name = "kept in db", Type = LogType.MySQLDatabase, ConnectionString = connection, DatabaseTable = "kept" };
            shell.OnUi(() =>
            {
                var devices = Module<ControlledWorkItem<DalvaTor.ModuleController>>();
                devices.Controller.OnModifyDevice(this, new DataEventArgs<DalvaTor.DalvaTor>(a));
                devices.Items.Get<ModifyDeviceWorkItem>("Modify" + a.WorkItemIdentifier).Items.Select(i => i.Value).OfType<ModifyDeviceViewPresenter>().Single().SaveDevice("Line 1");
                logs.dataLogs.Add(csv);
                logs.dataLogs.Add(database);
                ((List<Script>)Module<ControlledWorkItem<GalnoNex.ScriptingModule.ModuleController>>().State["Scripts"]).Add(new Script { Name = "kept script" });
                ((List<Macro>)Module<ControlledWorkItem<GalnoNex.MacroModule.Controller.ModuleController>>().State["Macros"]).Add(new Macro { name = "kept macro", work_item_names = new List<string> { "kept" } });
            });

            shell.Restart();

            IDevice again = ((List<IDevice>)shell.Root.State["Devices"]).Single(d => d.WorkItemIdentifier == "A@COM3");
            Assert.NotSame(a, again);
            Assert.Equal("Line 1", again.Name);
            DeviceTests.NextPoll(again, p => true);

            logs = ShellTests.Controller<GalnoNex.DataLoggingModule.ModuleController>(shell);
            IDataLog kept = logs.dataLogs.Single(l => l.Name == "kept");
            Assert.Same(again, kept.GetDataSources().Single().Device);
            Assert.Contains(logs.dataLogs, l => l.Name == "kept in db" && l is DatabaseDataLog);
            Assert.Contains((List<Script>)Module<ControlledWorkItem<GalnoNex.ScriptingModule.ModuleController>>().State["Scripts"], s => s.Name == "kept script");
            Assert.Contains(shell.OnUi(() => shell.Shell.MacroMenu.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Select(i => i.Text).ToList()), t => t == "kept macro");

            shell.OnUi(() =>
            {
                logs.dataLogs.RemoveAll(l => l.Name.StartsWith("kept"));
                ((List<Script>)Module<ControlledWorkItem<GalnoNex.ScriptingModule.ModuleController>>().State["Scripts"]).RemoveAll(s => s.Name == "kept script");
                ((List<Macro>)Module<ControlledWorkItem<GalnoNex.MacroModule.Controller.ModuleController>>().State["Macros"]).RemoveAll(m => m.name == "kept macro");
            });
        }
    }
}
