/*
 * Runs against the single shell shared by the "Shell" collection. One test checks module load
 * order, read from the namespace of each generic work item's type argument, along with extension
 * sites, the main workspace, the open dock windows and the macro menu. The other adds a data log,
 * saves a script through a new-script presenter, and checks that the Data Logs window lists the
 * log. It then removes both.
 */
using System;
using System.Linq;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Shell.CustomWorkspaces;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace GalnoNex.Tests
{
    [Collection("Shell")]
    public class ShellTests
    {
        private readonly ShellFixture shell;

        public ShellTests(ShellFixture shell) { this.shell = shell; }

        /// <summary>
        /// Single throws unless exactly one ControlledWorkItem&lt;T&gt; is a direct child of the
        /// root.
        /// </summary>
        internal static T Controller<T>(ShellFixture shell) where T : class, new() =>
            shell.Root.WorkItems.Select(w => w.Value).OfType<ControlledWorkItem<T>>().Single().Controller;

        [Fact]
        public void ShellLoadsTheFourModulesInOrderAndRegistersItsSitesAndWorkspace()
        {
            // Non-generic work items are dropped. The order is the enumeration order of
            // Root.WorkItems.
            string[] controllers = shell.OnUi(() => shell.Root.WorkItems.Select(w => w.Value.GetType())
                .Where(t => t.IsGenericType).Select(t => t.GetGenericArguments()[0].Namespace).ToArray());
            Assert.Equal(new[] { "GalnoNex.DalvaTor", "GalnoNex.DataLoggingModule", "GalnoNex.ScriptingModule", "GalnoNex.MacroModule.Controller" }, controllers);

            foreach (string site in new[] { "MainMenu", "MainStatus", "WindowManager", "ViewMenu", "MacroMenu" })
                Assert.True(shell.Root.UIExtensionSites.Contains(site), site);
            Assert.IsType<CustomMdiWorkspace>(shell.Root.Workspaces["MainWorkspace"]);

            // Only open dock windows count, so this checks which windows start open and in what
            // order.
            string[] windows = shell.OnUi(() => shell.Shell.WindowManager.DockControls.Where(w => w.IsOpen).Select(w => w.Text).ToArray());
            Assert.Equal(new[] { "Devices", "Data Logs", "Scripts" }, windows);
            string[] macroMenu = shell.OnUi(() => shell.Shell.MacroMenu.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Select(i => i.Text).ToArray());
            Assert.Contains("Manage Macros...", macroMenu);
        }

        [Fact]
        public void RefreshItemsPublishedByAPresenterReachesTheDataLogList()
        {
            var logs = Controller<GalnoNex.DataLoggingModule.ModuleController>(shell);
            var scripts = shell.Root.WorkItems.Select(w => w.Value).OfType<ControlledWorkItem<GalnoNex.ScriptingModule.ModuleController>>().Single();
            var window = (ListDockableWindow)shell.OnUi(() => shell.Shell.WindowManager.DockControls.Single(w => w.Text == "Data Logs"));
            var log = new GalnoNex.DataLoggingModule.TextDataLog { Name = "broker" };
            var script = new GalnoNex.ScriptingModule.Script { Name = "broker" };
            shell.OnUi(() =>
            {
                logs.dataLogs.Add(log);
                // A child work item under the scripting work item hosts the presenter, and AddNew
                // builds it there.
                WorkItem editor = scripts.WorkItems.AddNew<WorkItem>();
                editor.Items.AddNew<GalnoNex.ScriptingModule.NewScriptViewPresenter>()
                    .SaveScript(script, null);
            });
            try
            {
                // The log went straight into dataLogs, so the window lists it only if it has been
                // refreshed since.
                Assert.Contains(log, shell.OnUi(() => window.GetItems()));
            }
            finally
            {
                // Cleanup runs even when the assertion fails, because later tests share this
                // shell's state.
                shell.OnUi(() => { logs.dataLogs.Remove(log); ((System.Collections.Generic.List<GalnoNex.ScriptingModule.Script>)scripts.State["Scripts"]).Remove(script); });
            }
        }
    }
}
