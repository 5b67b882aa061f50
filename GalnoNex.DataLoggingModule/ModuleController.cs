/*
 * Runs the data-logging module. At startup it loads saved text, hybrid and database logs from
 * three XML files under the state folder and opens the "Data Logs" dockable list window. It then
 * gives each log's sources their live devices from the root work item's Devices state, wires the
 * logs and starts the Auto ones. List-window events and two toolbar buttons start, stop, edit,
 * remove and open logs, while log events keep a status-bar label for each running log. When the
 * work item terminates, every log is stopped and unbound and the logs are written back, one file
 * per concrete type. Other modules reach the window list through global event-broker topics.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.EventBroker;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.DataLoggingModule.WorkItems;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.DataLoggingModule
{
    public class ModuleController : GalnoNex.Infrastructure.Interface.LauncherWorkItemController
    {
        /// <summary>
        /// Status labels of running logs, each tagged with its log. Labels are added on
        /// StartedLogging and removed on StoppedLogging.
        /// </summary>
        private List<ToolStripStatusLabel> logging;
        private ListDockableWindow logWindow;
        private ToolStripMenuItem viewMenuItem;
        /// <summary>
        /// The 16 bytes from which Run builds the Guid the list window is registered under.
        /// </summary>
        private byte[] window_guid;

        [EventPublication("LoadLayout", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> LoadLayout;

        [State("DataLogs")]
        public List<IDataLog> dataLogs
        {
            get
            {
                // The getter creates the list on first use, so it does not return null. The setter
                // ignores null.
                if (WorkItem.State["DataLogs"] == null) WorkItem.State["DataLogs"] = new List<IDataLog>();
                return (List<IDataLog>)WorkItem.State["DataLogs"];
            }
            set
            {
                if (value != null && State != null)
                {
                    WorkItem.State["DataLogs"] = value;
                    WorkItem.State.AcceptChanges();
                }
            }
        }

        public ModuleController()
        {
            logging = new List<ToolStripStatusLabel>();
            window_guid = new byte[16];
            window_guid[15] = 4;
        }

        public override void Run()
        {
            WorkItem.ID = "DataLoggingModule";
            try
            {
                // Each of the three files is loaded in its own try, so a bad file is traced and
                // skipped without losing the others. A missing file is simply skipped.
                if (File.Exists(Application.StartupPath + @"\state\text_data_logs.xml"))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(List<TextDataLog>));
                    List<TextDataLog> logs;
                    // Unlike the other two files, the text logs are read with every whitespace
                    // node reported, so values made only of whitespace are not lost.
                    using (FileStream fs = new FileStream(Application.StartupPath + @"\state\text_data_logs.xml", FileMode.Open))
                        logs = (List<TextDataLog>)xml.Deserialize(new System.Xml.XmlTextReader(fs) { WhitespaceHandling = System.Xml.WhitespaceHandling.All });
                    foreach (TextDataLog log in logs) dataLogs.Add(log);
                }
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error deserializing text logs. " + er.ToString());
            }
            try
            {
                if (File.Exists(Application.StartupPath + @"\state\hybrid_data_logs.xml"))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(List<HybridDataLog>));
                    List<HybridDataLog> logs;
                    using (FileStream fs = new FileStream(Application.StartupPath + @"\state\hybrid_data_logs.xml", FileMode.Open))
                        logs = (List<HybridDataLog>)xml.Deserialize(fs);
                    foreach (HybridDataLog log in logs) dataLogs.Add(log);
                }
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error deserializing hybrid logs. " + er.ToString());
            }
            try
            {
                if (File.Exists(Application.StartupPath + @"\state\database_data_logs.xml"))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(List<DatabaseDataLog>));
                    List<DatabaseDataLog> logs;
                    using (FileStream fs = new FileStream(Application.StartupPath + @"\state\database_data_logs.xml", FileMode.Open))
                        logs = (List<DatabaseDataLog>)xml.Deserialize(fs);
                    foreach (DatabaseDataLog log in logs) dataLogs.Add(log);
                }
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error deserializing database logs. " + er.ToString());
            }
            // Any exception from loading the work item's persisted state is ignored, so startup
            // carries on.
            try { WorkItem.Load(); }
            catch { }
            // The logs are saved back in the Terminating handler.
            WorkItem.Terminating += new EventHandler(RootWorkItem_Terminating);
            logWindow = AddWindow("Data Logs", Properties.Resources.log1, new Guid(window_guid));
            logWindow.RequestDraw += new EventHandler<DataEventArgs<DrawItemEventArgs>>(logWindow_RequestDraw);
            logWindow.DoubleClicked += new EventHandler<DataEventArgs<IListBoxItem>>(logWindow_DoubleClicked);
            logWindow.RefreshItems += new EventHandler<DataEventArgs<EventArgs>>(logWindow_RefreshItems);
            logWindow.NewItem += new EventHandler<DataEventArgs<EventArgs>>(logWindow_NewItem);
            logWindow.EditItem += new EventHandler<DataEventArgs<IListBoxItem>>(logWindow_EditItem);
            logWindow.RemoveItem += new EventHandler<DataEventArgs<IListBoxItem>>(logWindow_RemoveItem);
            logWindow.Closing += new TD.SandDock.DockControlClosingEventHandler(logWindow_Closing);
            ToolStripButton start = logWindow.AddMenuItem(Properties.Resources.clock, "Start/Stop");
            start.Click += new EventHandler(start_Click);
            ToolStripButton open = logWindow.AddMenuItem(Properties.Resources.folder, "Open Folder");
            open.Click += new EventHandler(open_Click);
            viewMenuItem = AddViewMenuItem("Data Logs", CheckState.Checked);
            viewMenuItem.Click += new EventHandler(viewMenuItem_Click);
            // LoadLayout is raised once the window and menu item exist, so a restored layout can
            // place or hide the window. The menu check then follows whether the window ended up
            // docked or floating.
            if (LoadLayout != null) LoadLayout(this, new DataEventArgs<string>(""));
            if (!logWindow.IsDocked && !logWindow.IsFloating) viewMenuItem.CheckState = CheckState.Unchecked;
            RegisterLogs(logWindow);

            //wire logs
            IDeviceList collection = new IDeviceList((List<IDevice>)WorkItem.RootWorkItem.State["Devices"]);
            foreach (IDataLog dataLog in dataLogs)
            {
                try
                {
                    foreach (LogDataHolder source in dataLog.GetDataSources())
                    {
                        IDevice device = collection.FindByWorkItemIdentifier(source.DeviceWorkItem);
                        source.Device = device;
                    }
                    dataLog.Wire();
                    // Only Auto logs start now. Each log has its own try, so one failure shows a
                    // message and the rest are still wired.
                    if (dataLog.StartStop == StartStop.Auto) dataLog.StartLogging();
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.ToString());
                }
            }
        }

        private void open_Click(object sender, EventArgs e)
        {
            if (logWindow.SelectedItem != null)
            {
                IDataLog log = (IDataLog)logWindow.SelectedItem;
                try
                {
                    // Only text logs have a folder to open. For any other log the cast throws and
                    // the empty catch makes the click do nothing. Starting a process with a folder
                    // path opens that folder in the shell.
                    TextDataLog ascii_log = (TextDataLog)log;
                    FileInfo file = new FileInfo(ascii_log.FilePath);
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = file.Directory.FullName;
                    p.Start();
                }
                catch { }
            }
        }

        private void start_Click(object sender, EventArgs e)
        {
            try
            {
                if (logWindow.SelectedItem != null)
                {
                    IDataLog log = (IDataLog)logWindow.SelectedItem;
                    // Toggles the selected log. A failure to start, such as a missing database, is
                    // shown in a message box.
                    if (log.isLogging) log.StopLogging();
                    else log.StartLogging();
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString());
            }
        }

        private void viewMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the window and keeps the menu check in step with it.
            if (viewMenuItem.Checked)
            {
                logWindow.Close();
                viewMenuItem.Checked = false;
            }
            else
            {
                logWindow.Open();
                viewMenuItem.Checked = true;
            }
        }

        private void logWindow_Closing(object sender, TD.SandDock.DockControlClosingEventArgs e)
        {
            // Keeps the menu check in step when the window is closed from its own close button.
            viewMenuItem.Checked = false;
        }

        private void RootWorkItem_Terminating(object sender, EventArgs e)
        {
            // The steps run in order: every log is stopped and detached first, then the three
            // files are rewritten. Each log has its own try, so one failure does not keep the
            // others from being stopped.
            System.Diagnostics.Trace.WriteLine("Starting termination of logging module.");
            foreach (IDataLog dataLog in dataLogs)
            {
                try
                {
                    System.Diagnostics.Trace.WriteLine("Unwiring " + dataLog.Name + ".");
                    // StopLogging raises StoppedLogging, so the log's status label is removed
                    // before the handlers are detached.
                    dataLog.StopLogging();
                    dataLog.StartedLogging -= new EventHandler<DataEventArgs<string>>(log_StartedLogging);
                    dataLog.StoppedLogging -= new EventHandler<DataEventArgs<string>>(log_StoppedLogging);
                    foreach (LogDataHolder source in dataLog.GetDataSources())
                    {
                        source.Unbind();
                    }
                }
                catch (Exception er)
                {
                    System.Windows.Forms.MessageBox.Show(er.ToString());
                }
            }
            try
            {
                // Each file gets only logs whose type matches exactly. FileMode.Create overwrites
                // the file, so a type with no logs is saved as an empty list.
                List<TextDataLog> logs = new List<TextDataLog>();
                foreach (IDataLog log in dataLogs)
                    if (log.GetType() == typeof(TextDataLog))
                        logs.Add((TextDataLog)log);
                XmlSerializer xml = new XmlSerializer(typeof(List<TextDataLog>));
                using (Stream f = new FileStream(Application.StartupPath + @"\state\text_data_logs.xml", FileMode.Create))
                    xml.Serialize(f, logs);
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error serializing text logs. " + er.ToString());
            }
            try
            {
                List<HybridDataLog> logs = new List<HybridDataLog>();
                foreach (IDataLog log in dataLogs)
                    if (log.GetType() == typeof(HybridDataLog))
                        logs.Add((HybridDataLog)log);
                XmlSerializer xml = new XmlSerializer(typeof(List<HybridDataLog>));
                using (Stream f = new FileStream(Application.StartupPath + @"\state\hybrid_data_logs.xml", FileMode.Create))
                    xml.Serialize(f, logs);
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error serializing hybrid logs. " + er.ToString());
            }
            try
            {
                List<DatabaseDataLog> logs = new List<DatabaseDataLog>();
                foreach (IDataLog log in dataLogs)
                    if (log.GetType() == typeof(DatabaseDataLog))
                        logs.Add((DatabaseDataLog)log);
                XmlSerializer xml = new XmlSerializer(typeof(List<DatabaseDataLog>));
                using (Stream f = new FileStream(Application.StartupPath + @"\state\database_data_logs.xml", FileMode.Create))
                    xml.Serialize(f, logs);
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine("Error serializing database logs. " + er.ToString());
            }
        }

        /// <summary>
        /// Handlers are removed before they are added again, so calling RegisterLogs after a
        /// refresh or removal leaves each log with one subscription per event.
        /// </summary>
        private void RegisterLogs(ListDockableWindow window)
        {
            System.Diagnostics.Trace.WriteLine("Registering " + dataLogs.Count + " log(s).");
            foreach (IDataLog log in dataLogs)
            {
                try
                {
                    System.Diagnostics.Trace.WriteLine("Registering log " + log.Name);
                    RegisterListItem(log, window);
                    log.StartedLogging -= new EventHandler<DataEventArgs<string>>(log_StartedLogging);
                    log.StoppedLogging -= new EventHandler<DataEventArgs<string>>(log_StoppedLogging);
                    log.StartedLogging += new EventHandler<DataEventArgs<string>>(log_StartedLogging);
                    log.StoppedLogging += new EventHandler<DataEventArgs<string>>(log_StoppedLogging);
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.ToString());
                }
            }
        }

        private void log_StoppedLogging(object sender, DataEventArgs<string> e)
        {
            foreach (ToolStripStatusLabel label in logging)
            {
                // The tag is compared with the sender by reference. The break matters because the
                // list is changed inside the foreach.
                if ((IDataLog)label.Tag == (IDataLog)sender)
                {
                    UpdateStatus(label, StatusMode.StopProgressBar);
                    logging.Remove(label);
                    break;
                }
            }
        }

        private void log_StartedLogging(object sender, DataEventArgs<string> e)
        {
            // e.Data is the log's name, so the label reads, for example, "Logging Oven".
            ToolStripStatusLabel label = new ToolStripStatusLabel("Logging " + e.Data);
            label.Tag = (IDataLog)sender;
            logging.Add(label);
            UpdateStatus(label, StatusMode.Complete);
        }

        private void logWindow_NewItem(object sender, DataEventArgs<EventArgs> e)
        {
            // One new-log work item is kept under the key "NewLog" and reused on later clicks.
            NewDataLogWorkItem newLogWorkItem = WorkItem.Items.Get<NewDataLogWorkItem>("NewLog");
            if (newLogWorkItem == null)
            {
                newLogWorkItem = WorkItem.Items.AddNew<NewDataLogWorkItem>("NewLog");
            }
            newLogWorkItem.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        private void logWindow_EditItem(object sender, DataEventArgs<IListBoxItem> e)
        {
            IDataLog log = (IDataLog)e.Data;
            // Edit work items are keyed "EditLog-" plus the log name, so each log has one editor.
            // The target log is set again on every open.
            NewDataLogWorkItem newLogWorkItem = WorkItem.Items.Get<NewDataLogWorkItem>("EditLog-" + log.Name);
            if (newLogWorkItem == null)
            {
                newLogWorkItem = WorkItem.Items.AddNew<NewDataLogWorkItem>("EditLog-" + log.Name);
            }
            newLogWorkItem.State["TargetLog"] = log;
            newLogWorkItem.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        [EventSubscription("RefreshItems", Thread = ThreadOption.UserInterface)]
        public void refresh_logs(object sender, DataEventArgs<string> e)
        {
            // Any RefreshItems publication rebuilds the list the same way the window's own refresh
            // does.
            logWindow_RefreshItems(sender, new DataEventArgs<EventArgs>(new EventArgs()));
        }

        private void logWindow_RefreshItems(object sender, DataEventArgs<EventArgs> e)
        {
            try
            {
                // The window is emptied and refilled from dataLogs, which keeps its rows in the
                // same order as the list.
                logWindow.ClearItems();
                RegisterLogs(logWindow);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString());
            }
        }

        private void logWindow_RemoveItem(object sender, DataEventArgs<IListBoxItem> e)
        {
            try
            {
                // Only a log that is in the list is removed. It is stopped, its work items are
                // disposed, it is taken out of the state list, the window is cleared, and the log
                // is disposed before the window is refilled.
                if (dataLogs.Contains((IDataLog)e.Data))
                {
                    IDataLog log = (IDataLog)e.Data;
                    System.Diagnostics.Trace.WriteLine("Removing log " + log.Name);
                    log.StopLogging();
                    DataLogWorkItem wi = WorkItem.Items.Get<DataLogWorkItem>(log.WorkItemIdentifier);
                    if (wi != null) wi.Dispose();
                    NewDataLogWorkItem editwi = WorkItem.Items.Get<NewDataLogWorkItem>("EditLog-" + log.Name);
                    if (editwi != null) editwi.Dispose();
                    dataLogs.Remove((IDataLog)e.Data);
                    base.WorkItem.State["DataLogs"] = dataLogs;
                    logWindow.ClearItems();
                    ((IDisposable)log).Dispose();
                    log = null;
                    RegisterLogs(logWindow);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString());
            }
        }

        private void logWindow_DoubleClicked(object sender, DataEventArgs<IListBoxItem> e)
        {
            try
            {
                IDataLog log = (IDataLog)e.Data;
                // Double-clicking a log toggles it the same way the Start/Stop button does.
                if (log.isLogging) log.StopLogging();
                else log.StartLogging();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString());
            }
        }

        private void logWindow_RequestDraw(object sender, DataEventArgs<DrawItemEventArgs> e)
        {
            e.Data.DrawBackground();
            e.Data.DrawFocusRectangle();
            if (dataLogs.Count > 0)
            {
                try
                {
                    // The row index is used as an index into dataLogs, so the window's rows must
                    // follow dataLogs' order, which RegisterLogs keeps. Any drawing error is
                    // swallowed.
                    IDataLog log = dataLogs[e.Data.Index];
                    using (Image img = log.Icon.GetThumbnailImage(16, 16, null, IntPtr.Zero))
                    using (Font font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular))
                    using (SolidBrush brush = new SolidBrush(Color.Black))
                    {
                        // The 16-pixel icon sits at x+2 and the name at x+22, leaving 4 pixels
                        // between them.
                        e.Data.Graphics.DrawImage(img, e.Data.Bounds.X + 2, e.Data.Bounds.Y);
                        e.Data.Graphics.DrawString(log.Name, font, brush, e.Data.Bounds.X + 22, e.Data.Bounds.Y + 4);
                    }
                }
                catch { }
            }
        }

        [EventPublication("PublishWindowNames", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<IListBoxItem>>> PublishWindowNames;

        [EventSubscription("RequestWindowNames", Thread = ThreadOption.UserInterface)]
        public void GetWindowNames(object sender, DataEventArgs<string> e)
        {
            // Answers a RequestWindowNames publication with the items currently in the log list.
            if (PublishWindowNames != null) PublishWindowNames(this, new DataEventArgs<List<IListBoxItem>>(logWindow.GetItems()));
        }

        [EventPublication("PublishOpenWindowNames", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<string>>> PublishOpenWindowNames;

        [EventSubscription("RequestOpenWindowNames", Thread = ThreadOption.UserInterface)]
        public void GetOpenWindowNames(object sender, DataEventArgs<string> e)
        {
            List<string> names = new List<string>();
            // Open window names are the keys of this work item's child work items.
            foreach (KeyValuePair<string, WorkItem> item in WorkItem.WorkItems) names.Add(item.Key);
            if (PublishOpenWindowNames != null) PublishOpenWindowNames(this, new DataEventArgs<List<string>>(names));
        }

        [EventSubscription("ShowWindow", Thread = ThreadOption.UserInterface)]
        public void ShowWindow(object sender, DataEventArgs<string> e)
        {
            // e.Data is first looked up as a work item key. Otherwise, any log whose identifier or
            // "EditLog-" key matches is opened for editing, which creates its editor if needed.
            NewDataLogWorkItem window = WorkItem.Items.Get<NewDataLogWorkItem>(e.Data);
            if (window != null) window.Show(WorkItem.Workspaces["MainWorkspace"]);
            else foreach (IDataLog log in dataLogs)
                    if (log.WorkItemIdentifier == e.Data || "EditLog-" + log.Name == e.Data) logWindow_EditItem(sender, new DataEventArgs<IListBoxItem>(log));
        }
    }
}
