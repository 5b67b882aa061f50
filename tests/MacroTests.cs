/*
 * Records a macro of two data log edit windows through the Macro menu, runs it and deletes it. Two
 * logs are saved through their presenter, and their edit windows are opened from the Data Logs
 * dock window. The recorder lists those windows by name, and the checked pair saved as "two logs"
 * becomes a menu item. Closing the windows and clicking that item must reopen both, and deleting
 * the macro in the manager must remove the item. The finally block closes the windows and drops
 * the logs from the controller's list.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalnoNex.DataLoggingModule;
using GalnoNex.DataLoggingModule.WorkItems;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.MacroModule;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Xunit;

namespace GalnoNex.Tests
{
    [Collection("Shell")]
    public class MacroTests
    {
        private readonly ShellFixture shell;

        public MacroTests(ShellFixture shell) { this.shell = shell; }

        /// <summary>
        /// FirstOrDefault returns null when no item has that text, which is how the test checks
        /// that an item is gone.
        /// </summary>
        private ToolStripItem MenuItem(string text) =>
            shell.Shell.MacroMenu.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == text);

        /// <summary>
        /// Single throws when the view holds no button, or more than one, with that text.
        /// </summary>
        private static void Click(Control view, string button) =>
            ShellFixture.All(view).OfType<Button>().Single(b => b.Text == button).PerformClick();

        [Fact]
        public void AMacroShowsTheDataLogWindowsItNamesAgainAndLeavesTheMenuWhenDeleted()
        {
            var logs = ShellTests.Controller<ModuleController>(shell);
            var macros = shell.Root.WorkItems.Select(w => w.Value).OfType<ControlledWorkItem<GalnoNex.MacroModule.Controller.ModuleController>>().Single();
            IWorkspace workspace = shell.Root.Workspaces["MainWorkspace"];
            var window = (ListDockableWindow)shell.OnUi(() => shell.Shell.WindowManager.DockControls.Single(w => w.Text == "Data Logs"));
            TextDataLog first = new TextDataLog { Name = "first", Type = LogType.TextDelimited, FilePath = "/tmp/first.csv" };
            TextDataLog second = new TextDataLog { Name = "second", Type = LogType.TextDelimited, FilePath = "/tmp/second.csv" };
            // Counts the open edit views in the main workspace, reading them on the UI thread.
            Func<int> editWindows = () => shell.OnUi(() => workspace.SmartParts.OfType<NewDataLogView>().Count());
            shell.OnUi(() =>
            {
                foreach (TextDataLog log in new[] { first, second })
                {
                    // Each log is saved through a presenter in a fresh work item, then selected in
                    // the dock window's list and opened with its Edit button, adding one edit view
                    // per log.
                    logs.WorkItem.Items.AddNew<NewDataLogWorkItem>().Items.AddNew<NewDataLogViewPresenter>().SaveLog(log, null);
                    ShellFixture.All(window).OfType<ListBox>().Single().SelectedItem = log;
                    ShellFixture.All(window).OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Edit").PerformClick();
                }
            });
            try
            {
                Assert.Equal(2, editWindows());
                shell.OnUi(() =>
                {
                    MenuItem("New Macro...").PerformClick();
                    NewMacroView recorder = workspace.SmartParts.OfType<NewMacroView>().Single();
                    CheckedListBox names = ShellFixture.All(recorder).OfType<CheckedListBox>().Single();
                    // IndexOf gives -1 for a name that is not listed, and SetItemChecked then
                    // throws ArgumentOutOfRangeException.
                    names.SetItemChecked(names.Items.IndexOf("EditLog-first"), true);
                    names.SetItemChecked(names.Items.IndexOf("EditLog-second"), true);
                    ShellFixture.All(recorder).OfType<TextBox>().Single().Text = "two logs";
                    Click(recorder, "Save");
                });
                Assert.NotNull(shell.OnUi(() => MenuItem("two logs")));

                // Closing every edit view first means the later count of 2 can only come from the
                // macro run.
                shell.OnUi(() => { foreach (NewDataLogView view in workspace.SmartParts.OfType<NewDataLogView>().ToList()) workspace.Close(view); });
                Assert.Equal(0, editWindows());
                shell.OnUi(() => MenuItem("two logs").PerformClick());
                Assert.Equal(2, editWindows());

                shell.OnUi(() =>
                {
                    MenuItem("Manage Macros...").PerformClick();
                    ManageMacroView manager = workspace.SmartParts.OfType<ManageMacroView>().Single();
                    ListBox list = ShellFixture.All(manager).OfType<ListBox>().Single();
                    // Selects the macro whose ToString gives its name before Delete and Close are
                    // pressed.
                    list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(m => m.ToString() == "two logs");
                    Click(manager, "Delete");
                    Click(manager, "Close");
                });
                Assert.Null(shell.OnUi(() => MenuItem("two logs")));
            }
            finally
            {
                // Runs even when an assertion failed, so no edit views or test logs stay in the
                // shared shell.
                shell.OnUi(() =>
                {
                    foreach (NewDataLogView view in workspace.SmartParts.OfType<NewDataLogView>().ToList()) workspace.Close(view);
                    logs.dataLogs.Remove(first);
                    logs.dataLogs.Remove(second);
                });
            }
        }
    }
}
