/*
 * Raw register adjustments of one device: every register (Resources/VisualRegisterTable, read with LoadAllAddresses),
 * the changed ones written back, the factory defaults restored, and the control settings described.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalnoNex.DalvaTor.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.DalvaTor
{
    public interface IDeviceAdjustmentsView
    {
    }

    [SmartPart]
    public class DeviceAdjustmentsView : UserControl, IDeviceAdjustmentsView, ISmartPartInfoProvider
    {
        private DeviceAdjustmentsViewPresenter _presenter;
        /// <summary>
        /// The table's first child control (_table.Controls[0]) holds the register rows. Reload and
        /// WriteChanges both reach the rows through it.
        /// </summary>
        private readonly VisualRegisterTable _table = new VisualRegisterTable { Dock = DockStyle.Fill };
        private readonly Label _info = new Label { Dock = DockStyle.Top, Height = 36 };
        /// <summary>
        /// Maps register number to the value last read from or written to the device. WriteChanges
        /// compares each row with it, so only edited registers are written.
        /// </summary>
        private Dictionary<int, int> _loaded = new Dictionary<int, int>();

        /// <summary>
        /// Filled from the work item's "Device" state entry. OnLoad, the title and every button use
        /// it, so it must be set before the view loads.
        /// </summary>
        [State("Device")]
        public DalvaTor Device { get; set; }

        [CreateNew]
        public DeviceAdjustmentsViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public DeviceAdjustmentsView()
        {
            Size = new Size(780, 560);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            AddButton(buttons, "Write changes", WriteChanges);
            AddButton(buttons, "Restore default", RestoreDefault);
            AddButton(buttons, "Reload", Reload);
            AddButton(buttons, "Close", () => _presenter.OnCloseView());
            // The Fill table is added first, at the front of the z-order. WinForms therefore docks
            // the bottom buttons and the top label first, and the table takes only the space left
            // between them.
            Controls.AddRange(new Control[] { _table, _info, buttons });
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            DeviceInfoContainer info = Device.DeviceInfo;
            _info.Text = Device.Name + " (" + Device.WorkItemIdentifier + ")";
            // The control line is added only when the device reports control enabled. It reads,
            // for example, "Control: <algorithm>, P 1, I 2, D 0, inverse"; the averaging line
            // always follows.
            if (info.ControlEnabled)
                _info.Text += "\r\nControl: " + ControlAlgorithmHelper.GetDescription(info.Control_Algorithm) + ", P " + info.Control_P + ", I " + info.Control_I +
                    ", D " + info.Control_D + (info.InverseControl ? ", inverse" : "");
            _info.Text += "\r\nAveraging: pressure " + info.PressureAveraging + ", flow " + info.FlowAveraging;
            Reload();
            base.OnLoad(e);
        }

        private static void AddButton(Control parent, string text, Action action)
        {
            Button button = new Button { Text = text, AutoSize = true };
            // Every action runs inside a catch. A device error becomes a warning box titled with
            // the button's text instead of an unhandled exception.
            button.Click += (o, e) =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
            parent.Controls.Add(button);
        }

        private void Reload()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // Old rows are disposed from the front. Disposing a control removes it from its
                // parent, so the loop ends once the row panel is empty.
                Control rows = _table.Controls[0];
                while (rows.Controls.Count > 0)
                    rows.Controls[0].Dispose();
                // Values are read from the device again on each reload. After a write or a
                // restore, the table and _loaded therefore show what the device actually holds.
                _loaded = Device.LoadAllAddresses();
                _table.LoadRegisters(_loaded);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void WriteChanges()
        {
            // A row is written only if its register was read and its value differs. For example,
            // register 12 read as 100 and edited to 150 is written, and _loaded keeps the value
            // WriteAddressInternal returns.
            foreach (VisualRegister r in _table.Controls[0].Controls.OfType<VisualRegister>())
                if (_loaded.TryGetValue(r.RegisterNumber, out int value) && value != r.Value)
                    _loaded[r.RegisterNumber] = Device.WriteAddressInternal(r.RegisterNumber, r.Value);
            Reload();
        }

        private void RestoreDefault()
        {
            // Nothing is restored unless the user answers Yes.
            if (MessageBox.Show("Restore the default value of every mapped register of " + Device.Name + "?", "Restore default", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            // Only mappings whose location has an entry in the default register set are restored,
            // by mapped name. Registers without a default keep their current values.
            foreach (DeviceRegister mapping in Device._mappings.Where(m => Device._defaultRegisters.FindByLocation(m.location) != null))
                Device.RestoreDefault(mapping.mapped_name);
            Reload();
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The window is titled with the device name and sized 800 by 600 when shown as a
            // window.
            return NewDeviceViewPresenter.GetSmartPartInfo(smartPartInfoType, "Adjust " + Device.Name, 800, 600);
        }

        protected override void Dispose(bool disposing)
        {
            // The presenter is disposed together with the view.
            if (disposing && _presenter != null)
                _presenter.Dispose();
            base.Dispose(disposing);
        }
    }
}
