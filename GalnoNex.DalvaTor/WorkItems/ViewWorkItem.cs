/*
 * A work item that shows one view in a workspace and makes it anew once it was closed
 * (the pattern of ModifyDeviceWorkItem).
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GalnoNex.DalvaTor.WorkItems
{
    /// <summary>
    /// TView needs a parameterless constructor because Items.AddNew builds it. Each work item holds
    /// at most one view instance at a time.
    /// </summary>
    public abstract class ViewWorkItem<TView> : WorkItem where TView : Control, new()
    {
        private TView _mainView;

        protected void ShowView(IWorkspace parentWorkspace)
        {
            // A closed view is disposed but still registered in Items. It is removed and forgotten
            // so the next line builds a fresh one instead of showing a disposed control.
            if (_mainView != null && _mainView.IsDisposed)
            {
                Items.Remove(_mainView);
                _mainView = null;
            }
            // A live view is reused, so repeated Show calls bring back the same instance.
            _mainView = _mainView ?? Items.AddNew<TView>();

            parentWorkspace.Show(_mainView);
        }
    }

    public class NewDeviceWorkItem : ViewWorkItem<NewDeviceView>
    {
        public void Show(IWorkspace parentWorkspace)
        {
            ShowView(parentWorkspace);
        }
    }

    public class SearchDeviceWorkItem : ViewWorkItem<SearchDeviceView>
    {
        public void Show(IWorkspace parentWorkspace)
        {
            ShowView(parentWorkspace);
        }
    }

    public class DeviceViewWorkItem : ViewWorkItem<DeviceView>
    {
        public void Show(IWorkspace parentWorkspace, string id)
        {
            // Set before ShowView, so the name is already in the work item's state when the view
            // is created or shown again.
            State["DeviceName"] = id;
            ShowView(parentWorkspace);
        }
    }

    public class DeviceAdjustmentsWorkItem : ViewWorkItem<DeviceAdjustmentsView>
    {
        public void Show(IWorkspace parentWorkspace, DalvaTor device)
        {
            // Set before ShowView, so the device is already in the work item's state when the view
            // is created or shown again.
            State["Device"] = device;
            ShowView(parentWorkspace);
        }
    }
}
