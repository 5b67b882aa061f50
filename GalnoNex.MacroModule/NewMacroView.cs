/*
 * Lets the user name a macro and tick the windows it should open, then saves it through the
 * presenter and closes. On load the view subscribes to the presenter's two name events, then asks
 * for the window list items and for the open windows. Names from both sources go into one checked
 * list, with blanks and duplicates skipped. Save trims the name, rejects an empty one, and passes
 * the ticked names in list order. Disposing removes both subscriptions and disposes the presenter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.MacroModule
{
    public interface INewMacroView
    {
    }

    /// <summary>
    /// Names a new macro and picks its windows from the names the modules publish.
    /// </summary>
    [SmartPart]
    public class NewMacroView : UserControl, INewMacroView, ISmartPartInfoProvider
    {
        private NewMacroViewPresenter _presenter;
        private TextBox nameBox = new TextBox();
        private CheckedListBox windowList = new CheckedListBox();

        public NewMacroView()
        {
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 32;
            Label label = new Label();
            label.Text = "Name";
            // The label and the name box are placed by fixed bounds inside the 32-pixel top panel.
            label.SetBounds(8, 9, 50, 20);
            nameBox.SetBounds(60, 6, 200, 23);
            top.Controls.Add(label);
            top.Controls.Add(nameBox);
            windowList.Dock = DockStyle.Fill;
            // CheckOnClick lets one click tick an item instead of first selecting it.
            windowList.CheckOnClick = true;
            FlowLayoutPanel bottom = new FlowLayoutPanel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 32;
            bottom.FlowDirection = FlowDirection.RightToLeft;
            Button save = new Button();
            save.Text = "Save";
            save.Click += new EventHandler(save_Click);
            bottom.Controls.Add(save);
            Controls.Add(windowList);
            Controls.Add(bottom);
            // The top and bottom panels are added after the fill-docked list, so they take their
            // edges first and the list fills the space between them.
            Controls.Add(top);
            Size = new Size(300, 300);
        }

        [CreateNew]
        public NewMacroViewPresenter Presenter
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
            // The handlers are attached before the requests, so replies that arrive during
            // RequestWindows or RequestOpenWindows are not missed.
            _presenter.WindowNameReceived += new EventHandler<DataEventArgs<List<IListBoxItem>>>(presenter_WindowNameReceived);
            _presenter.OpenWindowNameReceived += new EventHandler<DataEventArgs<List<string>>>(presenter_OpenWindowNameReceived);
            _presenter.OnViewReady();
            _presenter.RequestWindows();
            _presenter.RequestOpenWindows();
        }

        private void presenter_WindowNameReceived(object sender, DataEventArgs<List<IListBoxItem>> e)
        {
            // Each list item contributes its WorkItemIdentifier, not its display name, and that
            // string is what a ticked entry passes to SaveMacro.
            foreach (IListBoxItem item in e.Data) AddWindowName(item.WorkItemIdentifier);
        }

        private void presenter_OpenWindowNameReceived(object sender, DataEventArgs<List<string>> e)
        {
            foreach (string name in e.Data) AddWindowName(name);
        }

        private void AddWindowName(string name)
        {
            // Strings are compared by value, so a window reported by both requests is listed once.
            if (!string.IsNullOrEmpty(name) && !windowList.Items.Contains(name)) windowList.Items.Add(name);
        }

        private void save_Click(object sender, EventArgs e)
        {
            // A name of only spaces, such as "   ", trims to length 0: the message is shown and
            // nothing is saved.
            if (nameBox.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter a name for the macro.");
                return;
            }
            List<string> windows = new List<string>();
            // CheckedItems gives the ticked names in their list order.
            foreach (object item in windowList.CheckedItems) windows.Add((string)item);
            _presenter.SaveMacro(nameBox.Text.Trim(), windows);
            // Closing happens only if the view still exists, and any exception from closing is
            // swallowed after the save has already been made.
            try { if (!IsDisposed) _presenter.OnCloseView(); }
            catch { }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            info.Title = info.Description = "New Macro";
            return info;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _presenter != null)
            {
                // Both handlers are detached before the presenter is disposed.
                _presenter.WindowNameReceived -= new EventHandler<DataEventArgs<List<IListBoxItem>>>(presenter_WindowNameReceived);
                _presenter.OpenWindowNameReceived -= new EventHandler<DataEventArgs<List<string>>>(presenter_OpenWindowNameReceived);
                _presenter.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
