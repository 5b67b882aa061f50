/*
 * Shows one script view in a given workspace, creating it on first use and replacing it once it
 * has been disposed.
 */
#region Using Directives

using System.Collections.Generic;



using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

using Microsoft.Practices.ObjectBuilder;
using GalnoNex.Infrastructure.Interface;


#endregion

namespace GalnoNex.ScriptingModule
{
    public class ScriptWorkItem : WorkItem
    {
        #region Fields
        private ScriptView _mainView;
        
        #endregion

        #region Methods

        public void Show(IWorkspace parentWorkspace)
        {
            // The view is created lazily. If the form was closed and disposed, it is dropped from
            // Items and a fresh one is added before showing.
            _mainView = _mainView ?? Items.AddNew<ScriptView>();
            if (_mainView.IsDisposed)
            {
                Items.Remove(_mainView);
                _mainView = Items.AddNew<ScriptView>();
            }
            parentWorkspace.Show(_mainView);
        }
        #endregion
    }
}
