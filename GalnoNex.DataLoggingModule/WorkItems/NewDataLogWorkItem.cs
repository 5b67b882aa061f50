using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GalnoNex.DataLoggingModule.WorkItems {
    /// <summary>
    /// The work item that is responsible for showing the new data log view.
    /// </summary>
    public class NewDataLogWorkItem : WorkItem {
        private NewDataLogView _mainView;

        /// <summary>
        /// Shows the main view for the module.
        /// </summary>
        /// <param name="parentWorkspace">The workspace in which the main view should be shown.</param>
        public void Show(IWorkspace parentWorkspace) {
            this._mainView = this._mainView ?? this.Items.AddNew<NewDataLogView>();
            if (this._mainView.IsDisposed) {
                this.Items.Remove(this._mainView);
                this._mainView = this.Items.AddNew<NewDataLogView>();
            }
            parentWorkspace.Show(this._mainView);
        }
    }
}
