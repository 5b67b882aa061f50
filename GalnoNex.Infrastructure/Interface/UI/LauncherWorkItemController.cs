using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>A controller that opens list windows in the window manager and adds items to the shell's menus and status bar.</summary>
    public abstract class LauncherWorkItemController : WorkItemController
    {
        private Control _ui;

        public ListDockableWindow AddWindow(string title, Image icon, Guid windowId)
        {
            ListDockableWindow window = new ListDockableWindow { Text = title, TabImage = icon, Guid = windowId };
            WorkItem.UIExtensionSites["WindowManager"].Add(window);
            if (_ui == null) _ui = window;
            return window;
        }

        public ToolStripMenuItem AddViewMenuItem(string text, CheckState state)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text) { CheckOnClick = false, CheckState = state };
            WorkItem.UIExtensionSites["ViewMenu"].Add(item);
            return item;
        }

        public void RegisterListItem(IListBoxItem item, ListDockableWindow window)
        {
            window.AddItem(item);
        }

        public void UpdateStatus(ToolStripStatusLabel label, StatusMode mode)
        {
            OnUIThread(() =>
            {
                UIExtensionSite site = WorkItem.UIExtensionSites["MainStatus"];
                if (mode == StatusMode.StopProgressBar)
                {
                    if (site.Contains(label)) site.Remove(label);
                }
                else if (!site.Contains(label)) site.Add(label);
            });
        }

        /// <summary>Runs the action on the thread of this controller's windows (callers may be timer or device threads).</summary>
        private protected void OnUIThread(Action action)
        {
            if (_ui != null && _ui.IsHandleCreated && _ui.InvokeRequired) _ui.BeginInvoke(action);
            else action();
        }
    }
}
