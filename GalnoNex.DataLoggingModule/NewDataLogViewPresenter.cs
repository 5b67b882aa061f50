/*
 * Presents the view that creates or edits a data log, reading the edited log from work item state
 * and devices from the root work item. SaveLog swaps the finished log into the parent's DataLogs
 * list, announces it globally, then closes the view and owner form.
 */
using System;
using System.Collections.Generic;
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace GalnoNex.DataLoggingModule
{
    public class NewDataLogViewPresenter : Presenter<INewDataLogView>
    {
        /// <summary>
        /// Raised by SaveLog under the global RefreshItems topic so any subscriber can reload its
        /// log list.
        /// </summary>
        [EventPublication("RefreshItems", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<String>> LogAdded;

        public void OnCloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Window workspaces get a 510 by 560 window with the log icon; any other info type is
        /// created through its parameterless constructor and gets only title and description.
        /// </summary>
        internal ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            if (smartPartInfoType == typeof(WindowSmartPartInfo))
            {
                WindowSmartPartInfo wspi = new WindowSmartPartInfo();
                wspi.Width = 510;
                wspi.Height = 560;
                wspi.Icon = Properties.Resources.log;
                wspi.Title = "New Log";
                wspi.Description = "New Log";
                return wspi;
            }
            else
            {
                ISmartPartInfo spi = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
                spi.Title = "New Log";
                spi.Description = "New Log";
                return spi;
            }
        }

        public IDataLog GetEditingLog()
        {
            return (IDataLog)this.WorkItem.State["TargetLog"];
        }

        public List<IDevice> GetDeviceList()
        {
            return (List<IDevice>)WorkItem.RootWorkItem.State["Devices"];
        }

        public void SaveLog(IDataLog d, System.Windows.Forms.Form owner)
        {
            IDataLog editTarget = (IDataLog)this.WorkItem.State["TargetLog"];
            // Stopping and removing the old log first makes an edit replace it rather than leave
            // it logging beside the new one.
            if (editTarget != null)
            {
                editTarget.StopLogging();
                ((List<IDataLog>)this.WorkItem.Parent.State["DataLogs"]).Remove(editTarget);
            }
            if (this.WorkItem.State["DataLogs"] == null)
                this.WorkItem.State["DataLogs"] = new List<IDataLog>();
            // Each branch casts to the class matching d's Type, so a mismatch throws; types with
            // no branch are not added.
            if (d.Type == LogType.TextFile || d.Type == LogType.CommaSeparatedValueFile)
                ((List<IDataLog>)this.WorkItem.Parent.State["DataLogs"]).Add((TextDataLog)d);
            else
            if (d.Type == LogType.DatabaseFile || d.Type == LogType.DatabaseTable)
                ((List<IDataLog>)this.WorkItem.Parent.State["DataLogs"]).Add((DatabaseDataLog)d);
            else
            if (d.Type == LogType.HybridDatabaseFile || d.Type == LogType.HybridDatabaseTable)
                ((List<IDataLog>)this.WorkItem.Parent.State["DataLogs"]).Add((HybridDataLog)d);
            if (LogAdded != null)
                LogAdded(this, new DataEventArgs<string>(""));
            base.CloseView();
            if (owner != null)
                owner.Close();
        }
    }
}
