/*
 * Shows one lazily created view in a given workspace, replacing it with a new one once disposed.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GalnoNex.MacroModule
{
    public class NewMacroWorkItem : WorkItem
    {
        NewMacroView _mainView;

        public void Show(IWorkspace parentWorkspace)
        {

            _mainView = _mainView ?? Items.AddNew<NewMacroView>();

            // A disposed view cannot be shown again, so a fresh one replaces it.
            if (_mainView.IsDisposed)
            {
                Items.Remove(_mainView);
                _mainView = Items.AddNew<NewMacroView>();
            }

            parentWorkspace.Show(_mainView);
        }
    }
}
