using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GalnoNex.ScriptingModule
{
    /// <summary>
    /// Shows the new/edit script view; State["TargetScript"] holds the script being edited (absent for a new one).
    /// </summary>
    public class NewScriptWorkItem : WorkItem
    {
        private NewScriptView _mainView;

        public void Show(IWorkspace parentWorkspace)
        {
            _mainView = _mainView ?? Items.AddNew<NewScriptView>();
            if (_mainView.IsDisposed)
            {
                Items.Remove(_mainView);
                _mainView = Items.AddNew<NewScriptView>();
            }
            parentWorkspace.Show(_mainView);
        }
    }
}
