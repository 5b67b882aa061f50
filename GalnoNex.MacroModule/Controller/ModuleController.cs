/*
 * Loads the macro list from the state file at Run, stores it in the work item's State under
 * "Macros", and writes it back when the work item terminates. The same list object is passed to
 * the manage-macros and new-macro work items. The MacroMenu site gets Manage, New, a separator and
 * one entry per macro, and is rebuilt on each RefreshMacros event. Choosing a macro publishes the
 * global ShowWindow event once for each window name the macro holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.MacroModule.Controller
{
    /// <summary>
    /// Keeps the macros (State["Macros"], state/macros.xml across runs) and the "MacroMenu" items that manage and run them.
    /// </summary>
    public class ModuleController : WorkItemController
    {
        /// <summary>
        /// The path is worked out once, from the startup folder, and is shared by all instances.
        /// </summary>
        private static readonly string macrosFile = Path.Combine(Path.Combine(Application.StartupPath, "state"), "macros.xml");
        /// <summary>
        /// This records what was added to the menu site, so the next rebuild removes exactly those
        /// entries.
        /// </summary>
        private List<object> menuItems = new List<object>();

        [EventPublication("ShowWindow", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> ShowWindow;

        private List<Macro> Macros
        {
            get { return (List<Macro>)WorkItem.State["Macros"]; }
        }

        public override void Run()
        {
            WorkItem.ID = "MacroModule";
            // The list starts empty, so a missing or unreadable file still puts an empty list into
            // State.
            List<Macro> macros = new List<Macro>();
            try
            {
                if (File.Exists(macrosFile))
                    using (FileStream fs = new FileStream(macrosFile, FileMode.Open))
                        macros = (List<Macro>)new XmlSerializer(typeof(List<Macro>)).Deserialize(fs);
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error deserializing macros. " + er.ToString());
            }
            WorkItem.State["Macros"] = macros;
            // The macros are saved only on termination, not after each change.
            WorkItem.Terminating += new EventHandler(WorkItem_Terminating);
            BuildMenu();
        }

        private void WorkItem_Terminating(object sender, EventArgs e)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(macrosFile));
                // FileMode.Create replaces whatever the file held before.
                using (FileStream fs = new FileStream(macrosFile, FileMode.Create))
                    new XmlSerializer(typeof(List<Macro>)).Serialize(fs, Macros);
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error serializing macros. " + er.ToString());
            }
        }

        [EventSubscription("RefreshMacros", Thread = ThreadOption.UserInterface)]
        public void OnRefreshMacros(object sender, DataEventArgs<string> e)
        {
            BuildMenu();
        }

        private void BuildMenu()
        {
            // Without a "MacroMenu" site the menu is skipped without any message.
            if (!WorkItem.UIExtensionSites.Contains("MacroMenu")) return;
            UIExtensionSite site = WorkItem.UIExtensionSites["MacroMenu"];
            // Earlier entries are removed before new ones are added, so repeated refreshes do not
            // duplicate the menu.
            foreach (object item in menuItems) site.Remove(item);
            menuItems.Clear();
            menuItems.Add(site.Add(new ToolStripMenuItem("Manage Macros...", null, delegate { ShowManageMacros(); })));
            menuItems.Add(site.Add(new ToolStripMenuItem("New Macro...", null, delegate { ShowNewMacro(); })));
            menuItems.Add(site.Add(new ToolStripSeparator()));
            foreach (Macro macro in Macros)
            {
                // Each delegate captures its own copy of the macro, so every menu entry runs the
                // macro it shows.
                Macro m = macro;
                menuItems.Add(site.Add(new ToolStripMenuItem(m.name, null, delegate { RunMacro(m); })));
            }
        }

        private void ShowManageMacros()
        {
            // The child work item with the ID "ManageMacros" is reused if it exists; otherwise it
            // is created once.
            ManageMacroWorkItem manage = WorkItem.WorkItems.Get<ManageMacroWorkItem>("ManageMacros") ?? WorkItem.WorkItems.AddNew<ManageMacroWorkItem>("ManageMacros");
            // The child gets the controller's own list object, not a copy.
            manage.State["Macros"] = WorkItem.State["Macros"];
            manage.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void ShowNewMacro()
        {
            NewMacroWorkItem newMacro = WorkItem.WorkItems.Get<NewMacroWorkItem>("NewMacro") ?? WorkItem.WorkItems.AddNew<NewMacroWorkItem>("NewMacro");
            newMacro.State["Macros"] = WorkItem.State["Macros"];
            newMacro.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void RunMacro(Macro macro)
        {
            // Names are published in their saved order, one ShowWindow each; with no subscribers
            // nothing happens.
            foreach (string name in macro.work_item_names)
                if (ShowWindow != null) ShowWindow(this, new DataEventArgs<string>(name));
        }
    }
}
