/*
 * Shows the macros as a list, with Close, Delete and New buttons that pass each action to the
 * presenter. ObjectBuilder creates the presenter through the CreateNew setter, and the setter
 * hands the presenter this view. The list is filled from the presenter's GetMacros on load, after
 * each delete and on each RefreshMacros event. Disposing the view also disposes its presenter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.MacroModule
{
    public interface IManageMacroView
    {
    }

    /// <summary>
    /// Lists the saved macros, with New, Delete and Close.
    /// </summary>
    [SmartPart]
    public class ManageMacroView : UserControl, IManageMacroView, ISmartPartInfoProvider
    {
        private ManageMacroViewPresenter _presenter;
        private ListBox macroList = new ListBox();

        public ManageMacroView()
        {
            macroList.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            // With right-to-left flow the first button added sits at the right edge, so the order
            // is Close, then Delete, then New.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            AddButton(buttons, "Close", delegate { _presenter.OnCloseView(); });
            AddButton(buttons, "Delete", delegate
            {
                // Without a selection nothing is deleted, but the list is still reloaded.
                if (macroList.SelectedItem != null) _presenter.DeleteMacro((Macro)macroList.SelectedItem);
                LoadMacros();
            });
            AddButton(buttons, "New...", delegate { _presenter.LaunchNewWorkItem(); });
            Controls.Add(macroList);
            // The list is added first, so the bottom-docked button panel takes its edge and the
            // list fills the rest.
            Controls.Add(buttons);
            Size = new Size(300, 300);
        }

        private static void AddButton(Control panel, string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Click += click;
            panel.Controls.Add(button);
        }

        /// <summary>
        /// CreateNew makes a new presenter for each view as it is built up.
        /// </summary>
        [CreateNew]
        public ManageMacroViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadMacros();
            // The list is filled before OnViewReady runs.
            _presenter.OnViewReady();
        }

        [EventSubscription("RefreshMacros", Thread = ThreadOption.UserInterface)]
        public void OnRefreshMacros(object sender, DataEventArgs<string> e)
        {
            LoadMacros();
        }

        private void LoadMacros()
        {
            macroList.Items.Clear();
            // A null result from GetMacros leaves the list empty instead of failing.
            if (_presenter.GetMacros() != null)
                foreach (Macro m in _presenter.GetMacros()) macroList.Items.Add(m);
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The workspace's requested info type is created and given the same text for Title and
            // Description.
            ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            info.Title = info.Description = "Manage Macros";
            return info;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _presenter != null)
                _presenter.Dispose();
            base.Dispose(disposing);
        }
    }
}
