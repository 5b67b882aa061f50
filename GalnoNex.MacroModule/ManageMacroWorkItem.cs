/*
 * Shows one manage-macros view in the given workspace. The view is created on first use and
 * replaced by a new one when the earlier view has been disposed.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GalnoNex.MacroModule
{
    /// <summary>
    /// Shows the macro list; State["Macros"] is the controller's list.
    /// </summary>
    public class ManageMacroWorkItem : WorkItem
    {
        ManageMacroView _mainView;

        public void Show(IWorkspace parentWorkspace)
        {
            _mainView = _mainView ?? Items.AddNew<ManageMacroView>();
            // A disposed control cannot be shown again, so it is taken out of Items and a new view
            // is built in its place.
            if (_mainView.IsDisposed)
            {
                Items.Remove(_mainView);
                _mainView = Items.AddNew<ManageMacroView>();
            }
            parentWorkspace.Show(_mainView);
        }
    }
}
