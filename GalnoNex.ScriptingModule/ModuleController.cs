using System;
using System.Collections.Generic;
using System.Drawing;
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
        private static readonly string scriptsFile = Path.Combine(Path.Combine(Application.StartupPath, "state"), "scripts.xml");
        private ListDockableWindow d;
        private ToolStripMenuItem t;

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
                if (File.Exists(scriptsFile))
                    using (FileStream fs = new FileStream(scriptsFile, FileMode.Open))
                        Scripts.AddRange((List<Script>)new XmlSerializer(typeof(List<Script>)).Deserialize(fs));
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error deserializing scripts. " + er.ToString());
            }
            WorkItem.Terminating += new EventHandler(WorkItem_Terminating);
            byte[] window_guid = new byte[16];
            window_guid[15] = (byte)5;
            d = AddWindow("Scripts", (Image)Properties.Resources.script, new Guid(window_guid));
            d.DoubleClicked += new EventHandler<DataEventArgs<IListBoxItem>>(d_DoubleClicked);
            d.RefreshItems += new EventHandler<DataEventArgs<EventArgs>>(d_RefreshItems);
            d.NewItem += new EventHandler<DataEventArgs<EventArgs>>(d_NewItem);
            d.EditItem += new EventHandler<DataEventArgs<IListBoxItem>>(d_EditItem);
            d.RemoveItem += new EventHandler<DataEventArgs<IListBoxItem>>(d_RemoveItem);
            d.Closing += new TD.SandDock.DockControlClosingEventHandler(d_Closing);
            t = AddViewMenuItem("Scripts", CheckState.Checked);
            t.Click += new EventHandler(t_Click);
            if (!d.IsDocked && !d.IsFloating) t.CheckState = CheckState.Unchecked;
            RegisterScripts();
        }

        private void WorkItem_Terminating(object sender, EventArgs e)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(scriptsFile));
                XmlSerializer xml = new XmlSerializer(typeof(List<Script>));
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
            foreach (Script script in Scripts) RegisterListItem(script, d);
        }

        private void t_Click(object sender, EventArgs e)
        {
            if (t.Checked) d.Close();
            else d.Open();
            t.Checked = d.IsOpen;
        }

        private void d_Closing(object sender, TD.SandDock.DockControlClosingEventArgs e)
        {
            t.Checked = false;
        }

        private void d_NewItem(object sender, DataEventArgs<EventArgs> e)
        {
            NewScriptWorkItem wi = WorkItem.Items.Get<NewScriptWorkItem>("NewScript") ?? WorkItem.Items.AddNew<NewScriptWorkItem>("NewScript");
            wi.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void d_EditItem(object sender, DataEventArgs<IListBoxItem> e)
        {
            Script script = (Script)e.Data;
            NewScriptWorkItem wi = WorkItem.Items.Get<NewScriptWorkItem>("EditScript-" + script.Name) ?? WorkItem.Items.AddNew<NewScriptWorkItem>("EditScript-" + script.Name);
            wi.State["TargetScript"] = script;
            wi.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void d_DoubleClicked(object sender, DataEventArgs<IListBoxItem> e)
        {
            Script script = (Script)e.Data;
            ScriptWorkItem wi = WorkItem.Items.Get<ScriptWorkItem>(script.WorkItemIdentifier) ?? WorkItem.Items.AddNew<ScriptWorkItem>(script.WorkItemIdentifier);
            wi.State["Script"] = script;
            wi.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void d_RemoveItem(object sender, DataEventArgs<IListBoxItem> e)
        {
            Script script = e.Data as Script;
            if (script == null || !Scripts.Contains(script)) return;
            ScriptWorkItem wi = WorkItem.Items.Get<ScriptWorkItem>(script.WorkItemIdentifier);
            if (wi != null) wi.Terminate();
            NewScriptWorkItem editwi = WorkItem.Items.Get<NewScriptWorkItem>("EditScript-" + script.Name);
            if (editwi != null) editwi.Terminate();
            Scripts.Remove(script);
            d_RefreshItems(sender, new DataEventArgs<EventArgs>(EventArgs.Empty));
        }

        [EventSubscription("RefreshItems", Thread = ThreadOption.UserInterface)]
        public void refresh_scripts(object sender, DataEventArgs<string> e)
        {
            d_RefreshItems(sender, new DataEventArgs<EventArgs>(EventArgs.Empty));
        }

        private void d_RefreshItems(object sender, DataEventArgs<EventArgs> e)
        {
            d.ClearItems();
            RegisterScripts();
        }
    }
}
