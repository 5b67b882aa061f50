/*
 * Keeps the scripting module's script list and its dockable "Scripts" window in step. Run loads
 * saved scripts from the XML file into work item State, wires the window and View menu events,
 * then fills the window; the Terminating handler writes the list back. List changes end with a
 * clear-and-reregister refresh, and editor and run windows are child work items found again by
 * string keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.ScriptingModule
{
    /// <summary>
    /// The scripting module's controller: the "Scripts" list window, and the scripts kept in State["Scripts"]
    /// across runs (state/scripts.xml).
    /// </summary>
    public class ModuleController : LauncherWorkItemController
    {
        /// <summary>
        /// Built once from the startup folder, so load and save use one path whatever the current
        /// directory is.
        /// </summary>
        private static readonly string scriptsFile = Path.Combine(Path.Combine(Application.StartupPath, "state"), "scripts.xml");
        private ListDockableWindow scriptsWindow;
        private ToolStripMenuItem scriptsMenuItem;

        /// <summary>
        /// Creates the list in State on first read, so callers never get null.
        /// </summary>
        private List<Script> Scripts
        {
            get
            {
                if (WorkItem.State["Scripts"] == null) WorkItem.State["Scripts"] = new List<Script>();
                return (List<Script>)WorkItem.State["Scripts"];
            }
        }

        public override void Run()
        {
            WorkItem.ID = "ScriptingModule";
            try
            {
                // No file means an empty start. Deserialize completes before AddRange, so an
                // unreadable file adds nothing and is only traced.
                if (File.Exists(scriptsFile))
                    using (FileStream fs = new FileStream(scriptsFile, FileMode.Open))
                        Scripts.AddRange((List<Script>)new XmlSerializer(typeof(List<Script>)).Deserialize(fs));
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error deserializing scripts. " + er.ToString());
            }
            WorkItem.Terminating += new EventHandler(WorkItem_Terminating);
            // Sixteen bytes, all zero but the last, give the window the same Guid on every run.
            byte[] window_guid = new byte[16];
            window_guid[15] = 5;
            scriptsWindow = AddWindow("Scripts", Properties.Resources.script, new Guid(window_guid));
            scriptsWindow.DoubleClicked += new EventHandler<DataEventArgs<IListBoxItem>>(scriptsWindow_DoubleClicked);
            scriptsWindow.RefreshItems += new EventHandler<DataEventArgs<EventArgs>>(scriptsWindow_RefreshItems);
            scriptsWindow.NewItem += new EventHandler<DataEventArgs<EventArgs>>(scriptsWindow_NewItem);
            scriptsWindow.EditItem += new EventHandler<DataEventArgs<IListBoxItem>>(scriptsWindow_EditItem);
            scriptsWindow.RemoveItem += new EventHandler<DataEventArgs<IListBoxItem>>(scriptsWindow_RemoveItem);
            scriptsWindow.Closing += new TD.SandDock.DockControlClosingEventHandler(scriptsWindow_Closing);
            scriptsMenuItem = AddViewMenuItem("Scripts", CheckState.Checked);
            scriptsMenuItem.Click += new EventHandler(scriptsMenuItem_Click);
            // The item starts checked; a window restored neither docked nor floating is hidden, so
            // the check is cleared.
            if (!scriptsWindow.IsDocked && !scriptsWindow.IsFloating) scriptsMenuItem.CheckState = CheckState.Unchecked;
            RegisterScripts();
        }

        private void WorkItem_Terminating(object sender, EventArgs e)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(scriptsFile));
                XmlSerializer xml = new XmlSerializer(typeof(List<Script>));
                // Serializing into memory before writing means a serializer error leaves the
                // previous file intact.
                MemoryStream buffer = new MemoryStream();
                xml.Serialize(buffer, Scripts);
                File.WriteAllBytes(scriptsFile, buffer.ToArray());
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error serializing scripts. " + er.ToString());
            }
        }

        private void RegisterScripts()
        {
            foreach (Script script in Scripts) RegisterListItem(script, scriptsWindow);
        }

        private void scriptsMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles from the check, then reads IsOpen back so the check shows the real result.
            if (scriptsMenuItem.Checked) scriptsWindow.Close();
            else scriptsWindow.Open();
            scriptsMenuItem.Checked = scriptsWindow.IsOpen;
        }

        private void scriptsWindow_Closing(object sender, TD.SandDock.DockControlClosingEventArgs e)
        {
            scriptsMenuItem.Checked = false;
        }

        private void scriptsWindow_NewItem(object sender, DataEventArgs<EventArgs> e)
        {
            // The "NewScript" key allows only one new-script editor; an open one is reused.
            NewScriptWorkItem wi = WorkItem.Items.Get<NewScriptWorkItem>("NewScript") ?? WorkItem.Items.AddNew<NewScriptWorkItem>("NewScript");
            wi.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void scriptsWindow_EditItem(object sender, DataEventArgs<IListBoxItem> e)
        {
            Script script = (Script)e.Data;
            // Keyed by name, so editing a script again reuses its editor; TargetScript is set anew
            // each time.
            NewScriptWorkItem wi = WorkItem.Items.Get<NewScriptWorkItem>("EditScript-" + script.Name) ?? WorkItem.Items.AddNew<NewScriptWorkItem>("EditScript-" + script.Name);
            wi.State["TargetScript"] = script;
            wi.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void scriptsWindow_DoubleClicked(object sender, DataEventArgs<IListBoxItem> e)
        {
            Script script = (Script)e.Data;
            // Keyed by "Script-" plus the name, so scripts sharing a name share one run window.
            ScriptWorkItem wi = WorkItem.Items.Get<ScriptWorkItem>(script.WorkItemIdentifier) ?? WorkItem.Items.AddNew<ScriptWorkItem>(script.WorkItemIdentifier);
            wi.State["Script"] = script;
            wi.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void scriptsWindow_RemoveItem(object sender, DataEventArgs<IListBoxItem> e)
        {
            Script script = e.Data as Script;
            // Skips non-scripts and scripts already gone, e.g. a repeated remove.
            if (script == null || !Scripts.Contains(script)) return;
            // Run and edit work items end before removal, so no open window keeps a removed
            // script.
            ScriptWorkItem wi = WorkItem.Items.Get<ScriptWorkItem>(script.WorkItemIdentifier);
            if (wi != null) wi.Terminate();
            NewScriptWorkItem editwi = WorkItem.Items.Get<NewScriptWorkItem>("EditScript-" + script.Name);
            if (editwi != null) editwi.Terminate();
            Scripts.Remove(script);
            scriptsWindow_RefreshItems(sender, new DataEventArgs<EventArgs>(EventArgs.Empty));
        }

        /// <summary>
        /// Global topic handled on the UI thread; its string data is ignored.
        /// </summary>
        [EventSubscription("RefreshItems", Thread = ThreadOption.UserInterface)]
        public void refresh_scripts(object sender, DataEventArgs<string> e)
        {
            scriptsWindow_RefreshItems(sender, new DataEventArgs<EventArgs>(EventArgs.Empty));
        }

        private void scriptsWindow_RefreshItems(object sender, DataEventArgs<EventArgs> e)
        {
            // Rebuilding from Scripts keeps the window in the list's order.
            scriptsWindow.ClearItems();
            RegisterScripts();
        }
    }
}
