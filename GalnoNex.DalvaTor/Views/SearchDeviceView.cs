/*
 * Searches a port for units: asks every letter A-Z, lists the units that answer and adds the chosen ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.DalvaTor
{
    /// <summary>
    /// Reuses NewDeviceView's combo, caption, baud and port-filling helpers with the same presenter
    /// type. Search fills two parallel lists that AddChecked later reads by the same index.
    /// </summary>
    [SmartPart]
    public class SearchDeviceView : UserControl, INewDeviceView, ISmartPartInfoProvider
    {
        private NewDeviceViewPresenter _presenter;
        private readonly ComboBox _port = NewDeviceView.NewCombo(10);
        private readonly ComboBox _baud = NewDeviceView.NewCombo(40);
        /// <summary>
        /// CheckOnClick toggles a check with a single click. Units are listed already checked when
        /// they answer.
        /// </summary>
        private readonly CheckedListBox _found = new CheckedListBox { Location = new Point(10, 105), Size = new Size(260, 130), CheckOnClick = true };
        /// <summary>
        /// Kept in step with _found.Items: entry i holds the port and letter behind list row i,
        /// which AddChecked relies on.
        /// </summary>
        private readonly List<dev_holder> _hits = new List<dev_holder>();
        private readonly Label _status = new Label { Location = new Point(10, 275), Size = new Size(260, 30) };
        /// <summary>
        /// A field rather than a local so Search can disable the button while it runs.
        /// </summary>
        private readonly Button _search = new Button { Text = "Search", Location = new Point(195, 72) };

        [CreateNew]
        public NewDeviceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public SearchDeviceView()
        {
            Size = new Size(280, 310);
            NewDeviceView.AddCaption(this, "Port:", 10, 10);
            NewDeviceView.AddCaption(this, "Baud:", 10, 40);
            foreach (int b in NewDeviceView.BaudRates)
                _baud.Items.Add(b);
            _baud.SelectedItem = 19200;
            _search.Click += (o, e) => Search();

            Button add = new Button { Text = "Add checked", Location = new Point(10, 242), Width = 90 };
            add.Click += (o, e) => AddChecked();
            Button close = new Button { Text = "Close", Location = new Point(195, 242) };
            close.Click += (o, e) => _presenter.OnCloseView();
            Controls.AddRange(new Control[] { _port, _baud, _search, _found, add, close, _status });
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            NewDeviceView.FillPorts(_port, _presenter);
            base.OnLoad(e);
        }

        private void Search()
        {
            // With no port selected nothing happens, and the previous results stay listed.
            if (_port.SelectedItem == null)
                return;
            int port = ((port_holder)_port.SelectedItem).Port;
            // Both lists are cleared together so their indexes keep matching.
            _found.Items.Clear();
            _hits.Clear();
            // Disabled during the scan because DoEvents below lets clicks through, and a second
            // Search would clear both lists in the middle of the loop.
            _search.Enabled = false;
            try
            {
                // The 26 letters are asked one by one on the UI thread. !IsDisposed ends the loop
                // if the view was closed during a DoEvents call.
                for (char c = 'A'; c <= 'Z' && !IsDisposed; c++)
                {
                    _status.Text = "Asking " + c + " on COM" + port + "...";
                    // DoEvents repaints the status text and keeps the window responsive between
                    // the blocking Answers calls.
                    Application.DoEvents();
                    // The baud is read afresh on each pass, so changing it during the scan applies
                    // to the letters still to come.
                    if (_presenter.Answers(c.ToString(), port, (int)_baud.SelectedItem))
                    {
                        _hits.Add(new dev_holder(port, c.ToString()));
                        _found.Items.Add(c + "@COM" + port, true);
                    }
                }
                // For example, if B and D answer, each list gets two entries and the status reads
                // "2 device(s) found.".
                _status.Text = _hits.Count + " device(s) found.";
            }
            catch (Exception ex)
            {
                // An exception stops the scan at that letter. Units found before it stay listed
                // and can still be added.
                _status.Text = "Search stopped: " + ex.Message;
            }
            finally
            {
                _search.Enabled = true;
            }
        }

        private void AddChecked()
        {
            // CheckedIndices are row indexes in _found and are used unchanged as indexes into
            // _hits. Each add has its own try, so one failure shows a message and the loop goes
            // on.
            foreach (int i in _found.CheckedIndices)
            {
                try
                {
                    _status.Text = "Connecting " + _found.Items[i] + "...";
                    Application.DoEvents();
                    // Each checked unit is added with the baud selected now, which may differ from
                    // the one used during the search.
                    _presenter.AddDevice(_hits[i].identifier, _hits[i].port, (int)_baud.SelectedItem);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Unable to add " + _found.Items[i] + ": " + ex.Message, "Search", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            _status.Text = "";
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Passes this view's title and its 290x345 window size to the presenter's static
            // helper.
            return NewDeviceViewPresenter.GetSmartPartInfo(smartPartInfoType, "Search Devices", 290, 345);
        }

        protected override void Dispose(bool disposing)
        {
            // The view disposes the presenter that was made for it together with itself.
            if (disposing && _presenter != null)
                _presenter.Dispose();
            base.Dispose(disposing);
        }
    }
}
