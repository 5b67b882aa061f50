/*
 * A base class for view presenters: the work item is injected and the view is assigned. CloseView
 * looks in the work item and then in each parent for the first workspace showing the view and
 * closes the view there. Dispose takes the presenter out of its work item's items, and does so
 * only once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>Base of the view presenters: knows its work item and its view.</summary>
    public abstract class Presenter<TView> : IDisposable
    {
        private bool _disposed;

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public TView View { get; set; }

        public virtual void OnViewReady()
        {
        }

        /// <summary>Closes the view in the workspace that shows it.</summary>
        protected void CloseView()
        {
            // The search walks up the parent chain; if no workspace holds the view, nothing is
            // closed.
            for (WorkItem workItem = WorkItem; workItem != null; workItem = workItem.Parent)
            {
                foreach (KeyValuePair<string, IWorkspace> workspace in workItem.Workspaces)
                {
                    if (workspace.Value.SmartParts.Contains(View))
                    {
                        workspace.Value.Close(View);
                        return;
                    }
                }
            }
        }

        public void Dispose()
        {
            if (_disposed) return;
            // The flag is set before removal, so a second Dispose returns at once.
            _disposed = true;
            WorkItem?.Items.Remove(this);
        }
    }
}
