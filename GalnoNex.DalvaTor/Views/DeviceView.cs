/*
 * The device window: the instrument's readout (SupportControls/Display), updated with every valid poll, and the
 * device's own commands: set point (controllers), gas, tare, reset total and the register adjustments.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalnoNex.DalvaTor.SupportControls;
using GalnoNex.DalvaTor.WorkItems;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.DalvaTor
{
    public interface IDeviceView
    {
    }

    [SmartPart]
    public class DeviceView : UserControl, IDeviceView, ISmartPartInfoProvider
    {
        private DeviceViewPresenter _presenter;
        /// <summary>
        /// Stays null when the wrapper holds no live DalvaTor. The buttons are then disabled, so
        /// the commands that use it are not reached from the UI.
        /// </summary>
        private DalvaTor _device;
        private readonly Display _display = new Display { Location = new Point(10, 10) };
        private readonly TextBox _setPoint = new TextBox { Location = new Point(320, 12), Width = 90 };
        private readonly ComboBox _gas = new ComboBox { Location = new Point(320, 42), Width = 90, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button _setPointButton = new Button { Text = "Set", Location = new Point(420, 10) };
        private readonly Button _gasButton = new Button { Text = "Set gas", Location = new Point(420, 40) };
        private readonly Button _resetTotal = new Button { Text = "Reset total", Location = new Point(330, 72), Width = 85 };
        private readonly Label _status = new Label { Location = new Point(10, 130), Size = new Size(640, 40) };

        [CreateNew]
        public DeviceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public DeviceView()
        {
            Size = new Size(670, 450);
            Button tare = new Button { Text = "Tare", Location = new Point(245, 72) };
            Button adjustments = new Button { Text = "Adjustments...", Location = new Point(420, 72), Width = 95 };
            // The set point text is parsed with the current culture. A non-numeric entry throws,
            // and Hook shows the error as a warning.
            Hook(_setPointButton, () => _device.ChangeSetPoint(double.Parse(_setPoint.Text)));
            Hook(_gasButton, () => _device.SetGas((GasEntry)_gas.SelectedItem));
            Hook(tare, () => _device.Tare());
            Hook(_resetTotal, () => _device.ResetTotal());
            Hook(adjustments, ShowAdjustments);
            Controls.AddRange(new Control[] { _display, _setPoint, _setPointButton, _gas, _gasButton, tare, _resetTotal, adjustments, _status });
            NewDeviceView.AddCaption(this, "Set point:", 245, 12);
            NewDeviceView.AddCaption(this, "Gas:", 245, 42);
            // If the control is disposed while its presenter still has a device, the presenter is
            // asked to close the view.
            Disposed += (o, e) =>
            {
                if (_presenter.GetDevice() != null)
                    _presenter.DoCloseView();
            };
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            // The presenter supplies the wrapper. Its InternalDevice is null, or not a DalvaTor,
            // when the device is not connected.
            _device = _presenter.GetDevice().InternalDevice as DalvaTor;
            if (_device == null)
            {
                _status.Text = "The device is offline.";
                // Only buttons are disabled; the set point and gas boxes stay as created.
                foreach (Control c in Controls)
                    if (c is Button)
                        c.Enabled = false;
            }
            else
            {
                _display.Wire(_device);
                // A device counts as a controller only when its measured parameters include a set
                // point. Otherwise both set point controls are disabled.
                bool controller = _device.MeasuredParameters.FindByType(ParameterType.SetPoint) != null;
                _setPoint.Enabled = _setPointButton.Enabled = controller;
                _gas.Items.AddRange(_device.GasTable.ToArray());
                // The gas controls are enabled only when the device's gas table has entries.
                _gas.Enabled = _gasButton.Enabled = _gas.Items.Count > 0;
                _resetTotal.Enabled = _device.MeasuredParameters.FindByType(ParameterType.Total) != null;
                // The display starts from the current parameters instead of staying blank until
                // the first poll.
                _display.UpdateDisplay(_device.MeasuredParameters);
            }
            _presenter.OnPollCompleted += Presenter_OnPollCompleted;
            base.OnLoad(e);
        }

        private void Presenter_OnPollCompleted(object sender, EventArgs<MeasurementParameterList> e)
        {
            // BeginInvoke runs the update on the control's UI thread and needs a created handle.
            // The check skips polls that arrive before the handle exists or after disposal.
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new Action(() =>
                {
                    _display.UpdateDisplay(e.Data);
                    // The status line joins the device's current status strings with spaces.
                    _status.Text = string.Join(" ", _device.DeviceStatuses.ToArray());
                }));
        }

        private void Hook(Button button, Action command)
        {
            button.Click += (o, e) =>
            {
                try
                {
                    command();
                }
                catch (Exception ex)
                {
                    // Command errors are shown as a warning titled with the device name instead of
                    // escaping the click handler.
                    MessageBox.Show(ex.Message, _device.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
        }

        private void ShowAdjustments()
        {
            // One Adjustments window, kept under "Adjustments" in the presenter's work item, is
            // reused and shown for this device.
            DeviceAdjustmentsWorkItem window = _presenter.WorkItem.Items.Get<DeviceAdjustmentsWorkItem>("Adjustments");
            if (window == null)
                window = _presenter.WorkItem.Items.AddNew<DeviceAdjustmentsWorkItem>("Adjustments");
            window.Show(_presenter.WorkItem.Workspaces["MainWorkspace"], _device);
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return _presenter.GetSmartPartInfo(smartPartInfoType);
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
