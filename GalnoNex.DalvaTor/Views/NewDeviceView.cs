/*
 * Adds one unit: a port the program knows, the unit letter and the baud rate. A unit that does not answer is
 * reported and not added.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.DalvaTor
{
    [SmartPart]
    public class NewDeviceView : UserControl, INewDeviceView, ISmartPartInfoProvider
    {
        /// <summary>
        /// Baud choices shared with SearchDeviceView. Both views preselect 19200, so that value
        /// must stay in this array: the handlers unbox the selected item as int, and no selection
        /// would give a null there.
        /// </summary>
        internal static readonly int[] BaudRates = { 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

        private NewDeviceViewPresenter _presenter;
        private readonly ComboBox _port = NewCombo(10);
        private readonly ComboBox _unit = NewCombo(40);
        private readonly ComboBox _baud = NewCombo(70);
        private readonly Label _status = new Label { Location = new Point(10, 135), Size = new Size(270, 40) };

        /// <summary>
        /// [CreateNew] has ObjectBuilder build a new presenter for this view. The setter hands the
        /// presenter this view, so the presenter is linked before OnLoad calls it.
        /// </summary>
        [CreateNew]
        public NewDeviceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public NewDeviceView()
        {
            Size = new Size(290, 180);
            AddCaption(this, "Port:", 10, 10);
            AddCaption(this, "Unit:", 10, 40);
            AddCaption(this, "Baud:", 10, 70);
            // Unit letters A to Z, with A preselected. _unit.Text is what gets passed on as the
            // unit identifier.
            for (char c = 'A'; c <= 'Z'; c++)
                _unit.Items.Add(c.ToString());
            foreach (int b in BaudRates)
                _baud.Items.Add(b);
            _unit.SelectedIndex = 0;
            _baud.SelectedItem = 19200;

            Button add = new Button { Text = "Add", Location = new Point(110, 102) };
            add.Click += (o, e) => AddDevice();
            Button close = new Button { Text = "Close", Location = new Point(195, 102) };
            close.Click += (o, e) => _presenter.OnCloseView();
            Controls.AddRange(new Control[] { _port, _unit, _baud, add, close, _status });
        }

        /// <summary>
        /// Shared with SearchDeviceView, so every combo sits at x=80. DropDownList keeps the user
        /// to the listed items, so SelectedItem is one of them or null.
        /// </summary>
        internal static ComboBox NewCombo(int y)
        {
            return new ComboBox { Location = new Point(80, y), Width = 190, DropDownStyle = ComboBoxStyle.DropDownList };
        }

        internal static void AddCaption(Control parent, string text, int x, int y)
        {
            // The label is dropped 3 pixels below y so its text lines up with a combo box placed
            // at the same y.
            parent.Controls.Add(new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true });
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told the view is ready before the ports are asked for. The first
            // port, if any, is then selected.
            _presenter.OnViewReady();
            FillPorts(_port, _presenter);
            base.OnLoad(e);
        }

        /// <summary>
        /// An empty port list leaves the combo with no selection, which AddDevice reports instead
        /// of adding.
        /// </summary>
        internal static void FillPorts(ComboBox port, NewDeviceViewPresenter presenter)
        {
            foreach (port_holder p in presenter.GetPorts())
                port.Items.Add(p);
            if (port.Items.Count > 0)
                port.SelectedIndex = 0;
        }

        private void AddDevice()
        {
            if (_port.SelectedItem == null)
            {
                _status.Text = "Please choose a port.";
                return;
            }
            port_holder port = (port_holder)_port.SelectedItem;
            // The port text here comes from port_holder's ToString, while the success message
            // builds "A@COM3" from port.Port and the letter.
            _status.Text = "Connecting " + _unit.Text + " on " + port + "...";
            // The presenter call runs on the UI thread, so the wait cursor shows until finally
            // restores it, whether the add succeeded or threw.
            Cursor = Cursors.WaitCursor;
            try
            {
                // A unit that does not answer surfaces as an exception here. The catch clears the
                // status and shows the message in a box, and the success text is never set.
                _presenter.AddDevice(_unit.Text, port.Port, (int)_baud.SelectedItem);
                _status.Text = "Added " + _unit.Text + "@COM" + port.Port + ".";
            }
            catch (Exception ex)
            {
                _status.Text = "";
                MessageBox.Show("Unable to add the device: " + ex.Message, "New Device", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Passes this view's title and its 300x215 window size to the presenter's static
            // helper.
            return NewDeviceViewPresenter.GetSmartPartInfo(smartPartInfoType, "New Device", 300, 215);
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
