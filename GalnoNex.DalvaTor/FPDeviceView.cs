/*
 * Shows one device's live readings and measurement results in a WinForms control, with buttons
 * that send commands to the device. The presenter is injected through the Presenter setter, and
 * OnLoad gets the device from it. OnLoad then writes the device's last cached frames into the
 * labels and only after that subscribes to device events. Poll and measurement handlers write
 * frame values into the label pairs listed in LabelMap. Clicking any listed label copies its pair
 * into the large labels at the top, and the value label stays followed through TextChanged.
 * Disposal removes the device subscriptions and asks the presenter to close.
 */
using Cyvira.Devices;
using Cyvira.Devices.Common.Events;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.ViewItems;
using System;
using System.Collections.Generic;
using EventArgs = System.EventArgs;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Cyvira.Infrastructure;
using System.Windows.Forms;
using Cyvira.Winforms;

namespace GalnoNex.DalvaTor
{
    /// <summary>
    /// A composite UI smart part view that also supplies its smart part info, which it gets from
    /// the presenter.
    /// </summary>
    [SmartPart]
    public class FPDeviceView : UserControl, IFPDeviceView, ISmartPartInfoProvider
    {
        #region Data members

        /// <summary>
        /// Set only by the Presenter setter. OnLoad, DeviceView_Disposed and GetSmartPartInfo use
        /// it without a null check, so it must be injected before the control loads or is disposed.
        /// </summary>
        private FPDeviceViewPresenter _presenter;

        /// <summary>
        /// Holds the labels that currently have MeasurementTextChanged attached. MeasurementClick
        /// clears the list before adding one label, so it has at most one entry.
        /// </summary>
        private readonly List<System.Windows.Forms.Label> RemoveFocusHandlers = new List<System.Windows.Forms.Label>();

        /// <summary>
        /// Null until OnLoad assigns it. DeviceView_Disposed checks for null because OnLoad may
        /// never have run or may have thrown before this point.
        /// </summary>
        private DeviceWrapper Device { get; set; }
        
        #endregion

        #region Presenter

        /// <summary>
        /// ObjectBuilder creates a new presenter for each view and assigns it here. The setter also
        /// gives the presenter a reference back to this view.
        /// </summary>
        [CreateNew]
        public FPDeviceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion
        
        /// <summary>
        /// Builds the designer controls, hooks disposal, builds LabelMap and routes clicks on every
        /// mapped label to MeasurementClick.
        /// </summary>
        public FPDeviceView()
        {
            InitializeComponent();

            Disposed += DeviceView_Disposed;
            // Overrides the designer size of 785x453 with 435x480. OnLoad calls it again after the
            // presenter is ready.
            SetLocationAndSize();

            // Each tuple is (name label, value label, belongs to measurement group). The bool only
            // adds the "Meas. " prefix to the enlarged title. There are 8 live pairs and 10
            // measurement pairs.
            LabelMap = new List<Tuple<Label, Label, bool>>
            {
                Tuple.Create(AbsolutePressureNameLabel, AbsolutePressureLabel, false),
                Tuple.Create(GaugePressureNameLabel, GaugePressureLabel, false),
                Tuple.Create(BaroPressureNameLabel, BaroPressureLabel, false),
                Tuple.Create(TempNameLabel, TempLabel, false),
                Tuple.Create(TempSourceNameLabel, TempSourceLabel, false),
                Tuple.Create(VolumetricFlowNameLabel, VolumetricFlowLabel, false),
                Tuple.Create(MassFlowNameLabel, MassFlowLabel, false),
                Tuple.Create(RelativeHumidityNameLabel, RelativeHumidityLabel, false),
                Tuple.Create(MeasurementAbsolutePressureNameLabel, MeasurementAbsolutePressureLabel, true),
                Tuple.Create(MeasurementGaugePressureNameLabel, MeasurementGaugePressureLabel, true),
                Tuple.Create(MeasurementBaroPressureNameLabel, MeasurementBaroPressureLabel, true),
                Tuple.Create(MeasurementTempNameLabel, MeasurementTempLabel, true),
                Tuple.Create(MeasurementTempSourceNameLabel, MeasurementTempSourceLabel, true),
                Tuple.Create(MeasurementVolumetricFlowNameLabel, MeasurementVolumetricFlowLabel, true),
                Tuple.Create(MeasurementMassFlowNameLabel, MeasurementMassFlowLabel, true),
                Tuple.Create(MeasurementRelativeHumidityNameLabel, MeasurementRelativeHumidityLabel, true),
                Tuple.Create(MeasurementTimeRemainingNameLabel, MeasurementTimeRemainingLabel, true),
                Tuple.Create(MeasurementStatusNameLabel, MeasurementStatusLabel, true)
            };

            // Both the name label and the value label of each pair are subscribed. A label added
            // to LabelMap also needs a subscription here, and a subscribed label missing from
            // LabelMap makes MeasurementClick return early.
            AbsolutePressureLabel.Click += MeasurementClick;
            GaugePressureLabel.Click += MeasurementClick;
            BaroPressureLabel.Click += MeasurementClick;
            TempLabel.Click += MeasurementClick;
            TempSourceLabel.Click += MeasurementClick;
            VolumetricFlowLabel.Click += MeasurementClick;
            MassFlowLabel.Click += MeasurementClick;
            RelativeHumidityLabel.Click += MeasurementClick;
            
            MeasurementAbsolutePressureLabel.Click += MeasurementClick;
            MeasurementGaugePressureLabel.Click += MeasurementClick;
            MeasurementBaroPressureLabel.Click += MeasurementClick;
            MeasurementTempLabel.Click += MeasurementClick;
            MeasurementTempSourceLabel.Click += MeasurementClick;
            MeasurementVolumetricFlowLabel.Click += MeasurementClick;
            MeasurementMassFlowLabel.Click += MeasurementClick;
            MeasurementRelativeHumidityLabel.Click += MeasurementClick;
            MeasurementTimeRemainingLabel.Click += MeasurementClick;
            MeasurementStatusLabel.Click += MeasurementClick;

            AbsolutePressureNameLabel.Click += MeasurementClick;
            GaugePressureNameLabel.Click += MeasurementClick;
            BaroPressureNameLabel.Click += MeasurementClick;
            TempNameLabel.Click += MeasurementClick;
            TempSourceNameLabel.Click += MeasurementClick;
            VolumetricFlowNameLabel.Click += MeasurementClick;
            MassFlowNameLabel.Click += MeasurementClick;
            RelativeHumidityNameLabel.Click += MeasurementClick;

            MeasurementAbsolutePressureNameLabel.Click += MeasurementClick;
            MeasurementGaugePressureNameLabel.Click += MeasurementClick;
            MeasurementBaroPressureNameLabel.Click += MeasurementClick;
            MeasurementTempNameLabel.Click += MeasurementClick;
            MeasurementTempSourceNameLabel.Click += MeasurementClick;
            MeasurementVolumetricFlowNameLabel.Click += MeasurementClick;
            MeasurementMassFlowNameLabel.Click += MeasurementClick;
            MeasurementRelativeHumidityNameLabel.Click += MeasurementClick;
            MeasurementTimeRemainingNameLabel.Click += MeasurementClick;
            MeasurementStatusNameLabel.Click += MeasurementClick;
        }

        /// <summary>
        /// Finds the clicked label's pair and copies the name and value into the large labels. It
        /// then moves the single TextChanged subscription onto that pair's value label, so later
        /// updates keep the enlarged value current.
        /// </summary>
        private void MeasurementClick(object sender, EventArgs e)
        {
            // get data label
            if (!(sender is System.Windows.Forms.Label label))
                return;

            // find item in mapping data structure

            var theNameLabelWasClicked = false;
            // Searches first as a name label (Item1). If that finds nothing, it searches again as
            // a value label (Item2), and displayTitle then holds the partner label.
            var matchTuple = LabelMap.Find(tuple => tuple.Item1 == label);
            var displayTitle = matchTuple?.Item2;

            if (displayTitle != null)
                theNameLabelWasClicked = true;
            else
            {
                matchTuple = LabelMap.Find(tuple => tuple.Item2 == label);
                displayTitle = matchTuple?.Item1;
            }

            if (displayTitle == null)
                return;

            // For example, clicking MeasurementTempLabel fails the first search and matches Item2.
            // displayTitle is then MeasurementTempNameLabel, so the title becomes "Meas. " plus
            // "Temp:", and the large value becomes the clicked label's text.
            LargeMeasurementNameLabel.Text = (matchTuple.Item3 ? "Meas. " : "") + (theNameLabelWasClicked ? label.Text : displayTitle.Text);
            LargeMeasurementLabel.Text = theNameLabelWasClicked ? displayTitle.Text : label.Text;

            // clear old state
            System.Windows.Forms.Label labelToCheckForFocus = theNameLabelWasClicked ? displayTitle : label;

            // Detaches the previously followed label so only one label drives
            // LargeMeasurementLabel at a time.
            foreach (Label removeFocusHandler in RemoveFocusHandlers)
            {
                removeFocusHandler.TextChanged -= MeasurementTextChanged;
            }
            RemoveFocusHandlers.Clear();

            // setup new state
            labelToCheckForFocus.TextChanged -= MeasurementTextChanged;
            // The value label is always the one followed, even when its name label was clicked.
            // The removal just before this keeps a repeat click on the same pair from attaching
            // the handler twice.
            labelToCheckForFocus.TextChanged += MeasurementTextChanged;
            RemoveFocusHandlers.Add(labelToCheckForFocus);
        }

        /// <summary>
        /// Assigned once in the constructor and only read after that.
        /// </summary>
        private List<Tuple<Label, Label, bool>> LabelMap { get; }

        /// <summary>
        /// Copies the followed value label's new text into the large value label. The enlarged
        /// title set at click time is left unchanged.
        /// </summary>
        private void MeasurementTextChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.Label label = sender as System.Windows.Forms.Label;
            if (label == null)
                return;

            LargeMeasurementLabel.Text = label.Text;
        }

        /// <summary>
        /// Removes exactly the four handlers OnLoad adds, then tells the presenter to close the
        /// view.
        /// </summary>
        private void DeviceView_Disposed(object sender, EventArgs e)
        {
            if (Device != null)
            {
                Device.FPPollCompleted -= DeviceFPPollCompleted;
                Device.OnOnlineChanged -= DeviceOnOnlineChanged;
                Device.InternalDevice.FPMeasurementUpdated -= DeviceFPMeasurementPollCompleted;
                Device.InternalDevice.FPMeasurementFailed -= InternalDeviceFPMeasurementFailed;
            }

            _presenter.DoCloseView();
        }
        
        #region Overrides

        /// <summary>
        /// The order matters. The presenter must be ready before it can supply the device. Cached
        /// frames are written before subscribing, so the labels show the last known values instead
        /// of "(detecting)". Any exception, including a null Device at the subscription lines, goes
        /// to the exception viewer and the log, and base.OnLoad is then skipped.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            DebugLogger.Log("Loaded FP device view.");
            try
            {
                _presenter.OnViewReady();

                SetLocationAndSize();

                Device = _presenter.GetDevice();

                // The type pattern also skips a null device, a null internal device or a null
                // cached frame.
                if (Device?.InternalDevice?.LastDataFrameFP is FPDataFrame lastDataFrameFP)
                {
                    DeviceFPPollCompleted(lastDataFrameFP);
                }

                if (Device?.InternalDevice?.LastMeasurementDataFrameFP is FPDataFrame lastMeasurementDataFrameFP)
                {
                    DeviceFPMeasurementPollCompleted(lastMeasurementDataFrameFP);
                }

                // These subscriptions must stay matched one-for-one with the removals in
                // DeviceView_Disposed.
                Device.FPPollCompleted += DeviceFPPollCompleted;
                Device.OnOnlineChanged += DeviceOnOnlineChanged;
                Device.InternalDevice.FPMeasurementUpdated += DeviceFPMeasurementPollCompleted;
                Device.InternalDevice.FPMeasurementFailed += InternalDeviceFPMeasurementFailed;

                base.OnLoad(e);
            }
            catch (Exception x)
            {
                HandleException(x);
                DebugLogger.Log("Failure during FP device view load:", x);
            }
        }

        /// <summary>
        /// Reads Device.IsOnline directly and does not use the event argument.
        /// </summary>
        private void DeviceOnOnlineChanged(object sender, EventArgs<bool> e)
        {
            OfflineIndicatorLabel.Visible = !Device.IsOnline;
        }

        /// <summary>
        /// Shows the device's failure message in a plain message box.
        /// </summary>
        private void InternalDeviceFPMeasurementFailed(string msg)
        {
            MessageBox.Show(msg);
        }

        /// <summary>
        /// Also called directly from OnLoad with the cached frame. The offline indicator is updated
        /// before the null-frame check, so a null frame still refreshes it. Unit labels are read
        /// again from the device on every poll.
        /// </summary>
        private void DeviceFPPollCompleted(FPDataFrame frame)
        {
            this.SafeInvoke(() =>
            {
                OfflineIndicatorLabel.Visible = !Device.IsOnline;

                if (frame == null)
                    return;

                AbsolutePressureLabel.Text = frame.AbsolutePressure.ToString();
                GaugePressureLabel.Text = frame.GaugePressure.ToString();
                BaroPressureLabel.Text = frame.BaroPressure.ToString();
                TempLabel.Text = frame.Temperature.ToString();
                VolumetricFlowLabel.Text = frame.VolumetricFlow.ToString();
                MassFlowLabel.Text = frame.MassFlow.ToString();
                RelativeHumidityLabel.Text = frame.RelativeHumidity.ToString();
                TempSourceLabel.Text = frame.TempSource;

                FlowUnitsLabel.Text = Device.InternalDevice.MassUnits;
                PressureUnitsLabel.Text = Device.InternalDevice.PressureUnits;
                BaroPressureUnitsLabel.Text = Device.InternalDevice.BaroPressureScale.Units;
                VolumeUnitsLabel.Text = Device.InternalDevice.VolumetricUnits;
                TemperatureUnitsLabel.Text = Device.InternalDevice.TemperatureUnits;
            });
        }

        private void SetLocationAndSize()
        {
            Width = 435;
            Height = 480;
        }

        /// <summary>
        /// Delegates the lookup to the presenter.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return _presenter.GetSmartPartInfo(smartPartInfoType);
        }

        /// <summary>
        /// Every catch in this view passes its exception here and also logs it through DebugLogger.
        /// </summary>
        private void HandleException(Exception x)
        {
            Cyvira.Infrastructure.Exceptions.ExceptionViewer.GlobalExceptionViewer.Show(x);
        }

        /// <summary>
        /// Seconds starts as "10" from the designer. Any value int.TryParse accepts, including zero
        /// or a negative number, is passed on unchanged. If a measurement is running, declining the
        /// prompt cancels the start. A failed abort is reported, and the start is still attempted.
        /// </summary>
        private void StartMeasurementButton_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(SecondsTextBox.Text, out var seconds))
            {
                MessageBox.Show("Seconds must be a valid integer.");
                return;
            }

            if (Device.InternalDevice.IsFPMeasurementRunning)
            {
                if (MessageBox.Show("This will abort the current measurement. Are you sure?", "Confirm",
                        MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
                
                try
                {
                    Device.InternalDevice.FPAbortMeasurement();
                }
                catch (Exception x)
                {
                    HandleException(x);
                    DebugLogger.Log("Failed to abort measurement:", x);
                }
            }

            try
            {
                Device.InternalDevice.FPStartMeasurement(seconds);
            }
            catch (Exception x)
            {
                HandleException(x);
                DebugLogger.Log("Failed to start measurement:", x);
            }
        }

        /// <summary>
        /// Has no null check on frame, unlike DeviceFPPollCompleted. Setting a followed label's
        /// Text raises TextChanged, which refreshes the enlarged value.
        /// </summary>
        private void DeviceFPMeasurementPollCompleted(FPDataFrame frame)
        {
            this.SafeInvoke(() =>
            {
                MeasurementAbsolutePressureLabel.Text = frame.AbsolutePressure.ToString();
                MeasurementGaugePressureLabel.Text = frame.GaugePressure.ToString();
                MeasurementBaroPressureLabel.Text = frame.BaroPressure.ToString();
                MeasurementTempLabel.Text = frame.Temperature.ToString();
                MeasurementVolumetricFlowLabel.Text = frame.VolumetricFlow.ToString();
                MeasurementMassFlowLabel.Text = frame.MassFlow.ToString();
                MeasurementRelativeHumidityLabel.Text = frame.RelativeHumidity.ToString();
                MeasurementTempSourceLabel.Text = frame.TempSource;
                MeasurementTimeRemainingLabel.Text = frame.TimeRemaining.ToString();
                MeasurementStatusLabel.Text = frame.Status.ToString();
            });

        }

        /// <summary>
        /// Sends an abort without checking whether a measurement is running, and reports any
        /// exception from the device.
        /// </summary>
        private void AbortMeasurementButton_Click(object sender, EventArgs e)
        {
            try
            {
                Device.InternalDevice.FPAbortMeasurement();
            }
            catch (Exception x)
            {
                HandleException(x);
                DebugLogger.Log("Failed to abort measurement:", x);
            }
        }

        /// <summary>
        /// Locks by setting the device property. Any exception thrown while setting it is reported
        /// rather than propagated.
        /// </summary>
        private void LockScreenButton_Click(object sender, EventArgs e)
        {
            try
            {
                Device.IsScreenLocked = true;
            }
            catch (Exception x)
            {
                HandleException(x);
                DebugLogger.Log("Failed to lock screen:", x);
            }
        }

        /// <summary>
        /// Mirror of LockScreenButton_Click, setting IsScreenLocked to false.
        /// </summary>
        private void UnlockScreenButton_Click(object sender, EventArgs e)
        {
            try
            {
                Device.IsScreenLocked = false;
            }
            catch (Exception x)
            {
                HandleException(x);
                DebugLogger.Log("Failed to unlock screen:", x);
            }
        }

        /// <summary>
        /// Exceptions from the tare command are shown and logged, and the view stays open.
        /// </summary>
        private void TareButton_Click(object sender, EventArgs e)
        {
            try
            {
                Device.FPTare();
            }
            catch (Exception x)
            {
                HandleException(x);
                DebugLogger.Log("Failed to tare FP device:", x);
            }
        }

        /// <summary>
        /// Disposes the presenter before base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _presenter?.Dispose();

                components?.Dispose();
            }

            // Component.Dispose raises the Disposed event, so DeviceView_Disposed runs here, after
            // the presenter has been disposed.
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and components?.Dispose
        /// does nothing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label VolumetricFlowNameLabel;
        private System.Windows.Forms.Label TempNameLabel;
        private System.Windows.Forms.Label BaroPressureNameLabel;
        private System.Windows.Forms.Label GaugePressureNameLabel;
        private System.Windows.Forms.Label AbsolutePressureNameLabel;
        private System.Windows.Forms.Label RelativeHumidityNameLabel;
        private System.Windows.Forms.Label MassFlowNameLabel;
        private System.Windows.Forms.Label AbsolutePressureLabel;
        /// <summary>
        /// Fixed caption labels in the units group, for example "Flow:". Code never changes their
        /// text.
        /// </summary>
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label VolumeUnitsLabel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label PressureUnitsLabel;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label FlowUnitsLabel;
        private System.Windows.Forms.Label TemperatureUnitsLabel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label RelativeHumidityLabel;
        private System.Windows.Forms.Label MassFlowLabel;
        private System.Windows.Forms.Label VolumetricFlowLabel;
        private System.Windows.Forms.Label TempLabel;
        private System.Windows.Forms.Label BaroPressureLabel;
        private System.Windows.Forms.Label GaugePressureLabel;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label MeasurementRelativeHumidityLabel;
        private System.Windows.Forms.Label MeasurementMassFlowLabel;
        private System.Windows.Forms.Label MeasurementVolumetricFlowLabel;
        private System.Windows.Forms.Label MeasurementTempLabel;
        private System.Windows.Forms.Label MeasurementBaroPressureLabel;
        private System.Windows.Forms.Label MeasurementGaugePressureLabel;
        private System.Windows.Forms.Label MeasurementAbsolutePressureLabel;
        private System.Windows.Forms.Label MeasurementRelativeHumidityNameLabel;
        private System.Windows.Forms.Label MeasurementMassFlowNameLabel;
        private System.Windows.Forms.Label MeasurementVolumetricFlowNameLabel;
        private System.Windows.Forms.Label MeasurementTempNameLabel;
        private System.Windows.Forms.Label MeasurementBaroPressureNameLabel;
        private System.Windows.Forms.Label MeasurementGaugePressureNameLabel;
        private System.Windows.Forms.Label MeasurementAbsolutePressureNameLabel;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label MeasurementTimeRemainingLabel;
        private System.Windows.Forms.Label MeasurementTimeRemainingNameLabel;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button TareButton;
        private System.Windows.Forms.Button AbortMeasurementButton;
        private System.Windows.Forms.Button StartMeasurementButton;
        private System.Windows.Forms.Button UnlockScreenButton;
        private System.Windows.Forms.Button LockScreenButton;
        private System.Windows.Forms.Label MeasurementTempSourceLabel;
        private System.Windows.Forms.Label MeasurementTempSourceNameLabel;
        private System.Windows.Forms.Label TempSourceLabel;
        private System.Windows.Forms.Label TempSourceNameLabel;
        private System.Windows.Forms.Label OfflineIndicatorLabel;
        private System.Windows.Forms.TextBox SecondsTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label MeasurementStatusLabel;
        private System.Windows.Forms.Label MeasurementStatusNameLabel;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Starts empty and auto-sizes. It is filled only by MeasurementClick and
        /// MeasurementTextChanged.
        /// </summary>
        private System.Windows.Forms.Label LargeMeasurementLabel;
        private System.Windows.Forms.Label LargeMeasurementNameLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label BaroPressureUnitsLabel;

        /// <summary>
        /// Lays out three reading groups (live, measurement, units) under a command group. Value
        /// labels start as "(detecting)". Button clicks are wired here, while label clicks are
        /// wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.TemperatureUnitsLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.FlowUnitsLabel = new System.Windows.Forms.Label();
            this.VolumeUnitsLabel = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.PressureUnitsLabel = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.MeasurementStatusLabel = new System.Windows.Forms.Label();
            this.MeasurementStatusNameLabel = new System.Windows.Forms.Label();
            this.MeasurementTempSourceLabel = new System.Windows.Forms.Label();
            this.MeasurementTimeRemainingLabel = new System.Windows.Forms.Label();
            this.MeasurementTempSourceNameLabel = new System.Windows.Forms.Label();
            this.MeasurementTimeRemainingNameLabel = new System.Windows.Forms.Label();
            this.MeasurementRelativeHumidityLabel = new System.Windows.Forms.Label();
            this.MeasurementMassFlowLabel = new System.Windows.Forms.Label();
            this.MeasurementVolumetricFlowLabel = new System.Windows.Forms.Label();
            this.MeasurementTempLabel = new System.Windows.Forms.Label();
            this.MeasurementBaroPressureLabel = new System.Windows.Forms.Label();
            this.MeasurementGaugePressureLabel = new System.Windows.Forms.Label();
            this.MeasurementAbsolutePressureLabel = new System.Windows.Forms.Label();
            this.MeasurementRelativeHumidityNameLabel = new System.Windows.Forms.Label();
            this.MeasurementMassFlowNameLabel = new System.Windows.Forms.Label();
            this.MeasurementVolumetricFlowNameLabel = new System.Windows.Forms.Label();
            this.MeasurementTempNameLabel = new System.Windows.Forms.Label();
            this.MeasurementBaroPressureNameLabel = new System.Windows.Forms.Label();
            this.MeasurementGaugePressureNameLabel = new System.Windows.Forms.Label();
            this.MeasurementAbsolutePressureNameLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.TempSourceLabel = new System.Windows.Forms.Label();
            this.TempSourceNameLabel = new System.Windows.Forms.Label();
            this.RelativeHumidityLabel = new System.Windows.Forms.Label();
            this.MassFlowLabel = new System.Windows.Forms.Label();
            this.VolumetricFlowLabel = new System.Windows.Forms.Label();
            this.TempLabel = new System.Windows.Forms.Label();
            this.BaroPressureLabel = new System.Windows.Forms.Label();
            this.GaugePressureLabel = new System.Windows.Forms.Label();
            this.AbsolutePressureLabel = new System.Windows.Forms.Label();
            this.RelativeHumidityNameLabel = new System.Windows.Forms.Label();
            this.MassFlowNameLabel = new System.Windows.Forms.Label();
            this.VolumetricFlowNameLabel = new System.Windows.Forms.Label();
            this.TempNameLabel = new System.Windows.Forms.Label();
            this.BaroPressureNameLabel = new System.Windows.Forms.Label();
            this.GaugePressureNameLabel = new System.Windows.Forms.Label();
            this.AbsolutePressureNameLabel = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.LargeMeasurementLabel = new System.Windows.Forms.Label();
            this.LargeMeasurementNameLabel = new System.Windows.Forms.Label();
            this.SecondsTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.OfflineIndicatorLabel = new System.Windows.Forms.Label();
            this.UnlockScreenButton = new System.Windows.Forms.Button();
            this.LockScreenButton = new System.Windows.Forms.Button();
            this.AbortMeasurementButton = new System.Windows.Forms.Button();
            this.StartMeasurementButton = new System.Windows.Forms.Button();
            this.TareButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.BaroPressureUnitsLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(3, 131);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(776, 313);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Device Readings";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(9, 270);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(390, 18);
            this.label7.TabIndex = 20;
            this.label7.Text = "Note: Click any measurement value to enlarge it at the top.";
            // 
            // groupBox6
            // 
            this.groupBox6.AutoSize = true;
            this.groupBox6.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox6.Controls.Add(this.label1);
            this.groupBox6.Controls.Add(this.BaroPressureUnitsLabel);
            this.groupBox6.Controls.Add(this.TemperatureUnitsLabel);
            this.groupBox6.Controls.Add(this.label11);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Controls.Add(this.FlowUnitsLabel);
            this.groupBox6.Controls.Add(this.VolumeUnitsLabel);
            this.groupBox6.Controls.Add(this.label13);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.PressureUnitsLabel);
            this.groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox6.Location = new System.Drawing.Point(520, 25);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(250, 242);
            this.groupBox6.TabIndex = 19;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Units:";
            // 
            // TemperatureUnitsLabel
            // 
            this.TemperatureUnitsLabel.BackColor = System.Drawing.Color.LightGray;
            this.TemperatureUnitsLabel.Location = new System.Drawing.Point(104, 100);
            this.TemperatureUnitsLabel.MinimumSize = new System.Drawing.Size(140, 20);
            this.TemperatureUnitsLabel.Name = "TemperatureUnitsLabel";
            this.TemperatureUnitsLabel.Size = new System.Drawing.Size(140, 20);
            this.TemperatureUnitsLabel.TabIndex = 7;
            this.TemperatureUnitsLabel.Text = "(detecting)";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.LightGray;
            this.label11.Location = new System.Drawing.Point(6, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(103, 20);
            this.label11.TabIndex = 0;
            this.label11.Text = "Flow:";
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.LightGray;
            this.label17.Location = new System.Drawing.Point(6, 100);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(103, 20);
            this.label17.TabIndex = 6;
            this.label17.Text = "Temp:";
            // 
            // FlowUnitsLabel
            // 
            this.FlowUnitsLabel.BackColor = System.Drawing.Color.LightGray;
            this.FlowUnitsLabel.Location = new System.Drawing.Point(104, 20);
            this.FlowUnitsLabel.MinimumSize = new System.Drawing.Size(140, 20);
            this.FlowUnitsLabel.Name = "FlowUnitsLabel";
            this.FlowUnitsLabel.Size = new System.Drawing.Size(140, 20);
            this.FlowUnitsLabel.TabIndex = 1;
            this.FlowUnitsLabel.Text = "(detecting)";
            // 
            // VolumeUnitsLabel
            // 
            this.VolumeUnitsLabel.BackColor = System.Drawing.SystemColors.Control;
            this.VolumeUnitsLabel.Location = new System.Drawing.Point(104, 80);
            this.VolumeUnitsLabel.MinimumSize = new System.Drawing.Size(140, 20);
            this.VolumeUnitsLabel.Name = "VolumeUnitsLabel";
            this.VolumeUnitsLabel.Size = new System.Drawing.Size(140, 20);
            this.VolumeUnitsLabel.TabIndex = 5;
            this.VolumeUnitsLabel.Text = "(detecting)";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(6, 40);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(103, 20);
            this.label13.TabIndex = 2;
            this.label13.Text = "Press:";
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.SystemColors.Control;
            this.label15.Location = new System.Drawing.Point(6, 80);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(103, 20);
            this.label15.TabIndex = 4;
            this.label15.Text = "Volume:";
            // 
            // PressureUnitsLabel
            // 
            this.PressureUnitsLabel.Location = new System.Drawing.Point(104, 40);
            this.PressureUnitsLabel.MinimumSize = new System.Drawing.Size(140, 20);
            this.PressureUnitsLabel.Name = "PressureUnitsLabel";
            this.PressureUnitsLabel.Size = new System.Drawing.Size(140, 20);
            this.PressureUnitsLabel.TabIndex = 3;
            this.PressureUnitsLabel.Text = "(detecting)";
            // 
            // groupBox4
            // 
            this.groupBox4.AutoSize = true;
            this.groupBox4.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox4.Controls.Add(this.MeasurementStatusLabel);
            this.groupBox4.Controls.Add(this.MeasurementStatusNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementTempSourceLabel);
            this.groupBox4.Controls.Add(this.MeasurementTimeRemainingLabel);
            this.groupBox4.Controls.Add(this.MeasurementTempSourceNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementTimeRemainingNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementRelativeHumidityLabel);
            this.groupBox4.Controls.Add(this.MeasurementMassFlowLabel);
            this.groupBox4.Controls.Add(this.MeasurementVolumetricFlowLabel);
            this.groupBox4.Controls.Add(this.MeasurementTempLabel);
            this.groupBox4.Controls.Add(this.MeasurementBaroPressureLabel);
            this.groupBox4.Controls.Add(this.MeasurementGaugePressureLabel);
            this.groupBox4.Controls.Add(this.MeasurementAbsolutePressureLabel);
            this.groupBox4.Controls.Add(this.MeasurementRelativeHumidityNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementMassFlowNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementVolumetricFlowNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementTempNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementBaroPressureNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementGaugePressureNameLabel);
            this.groupBox4.Controls.Add(this.MeasurementAbsolutePressureNameLabel);
            this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.Location = new System.Drawing.Point(256, 25);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(258, 242);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Measurement:";
            // 
            // MeasurementStatusLabel
            // 
            this.MeasurementStatusLabel.BackColor = System.Drawing.SystemColors.Control;
            this.MeasurementStatusLabel.Location = new System.Drawing.Point(134, 200);
            this.MeasurementStatusLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementStatusLabel.Name = "MeasurementStatusLabel";
            this.MeasurementStatusLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementStatusLabel.TabIndex = 23;
            this.MeasurementStatusLabel.Text = "(detecting)";
            // 
            // MeasurementStatusNameLabel
            // 
            this.MeasurementStatusNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.MeasurementStatusNameLabel.Location = new System.Drawing.Point(6, 200);
            this.MeasurementStatusNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementStatusNameLabel.Name = "MeasurementStatusNameLabel";
            this.MeasurementStatusNameLabel.Size = new System.Drawing.Size(130, 20);
            this.MeasurementStatusNameLabel.TabIndex = 22;
            this.MeasurementStatusNameLabel.Text = "Status:";
            // 
            // MeasurementTempSourceLabel
            // 
            this.MeasurementTempSourceLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementTempSourceLabel.Location = new System.Drawing.Point(134, 100);
            this.MeasurementTempSourceLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementTempSourceLabel.Name = "MeasurementTempSourceLabel";
            this.MeasurementTempSourceLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementTempSourceLabel.TabIndex = 21;
            this.MeasurementTempSourceLabel.Text = "(detecting)";
            // 
            // MeasurementTimeRemainingLabel
            // 
            this.MeasurementTimeRemainingLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementTimeRemainingLabel.Location = new System.Drawing.Point(134, 180);
            this.MeasurementTimeRemainingLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementTimeRemainingLabel.Name = "MeasurementTimeRemainingLabel";
            this.MeasurementTimeRemainingLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementTimeRemainingLabel.TabIndex = 19;
            this.MeasurementTimeRemainingLabel.Text = "(detecting)";
            // 
            // MeasurementTempSourceNameLabel
            // 
            this.MeasurementTempSourceNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementTempSourceNameLabel.Location = new System.Drawing.Point(6, 100);
            this.MeasurementTempSourceNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementTempSourceNameLabel.Name = "MeasurementTempSourceNameLabel";
            this.MeasurementTempSourceNameLabel.Size = new System.Drawing.Size(130, 20);
            this.MeasurementTempSourceNameLabel.TabIndex = 20;
            this.MeasurementTempSourceNameLabel.Text = "Temp Source:";
            // 
            // MeasurementTimeRemainingNameLabel
            // 
            this.MeasurementTimeRemainingNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementTimeRemainingNameLabel.Location = new System.Drawing.Point(6, 180);
            this.MeasurementTimeRemainingNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementTimeRemainingNameLabel.Name = "MeasurementTimeRemainingNameLabel";
            this.MeasurementTimeRemainingNameLabel.Size = new System.Drawing.Size(135, 20);
            this.MeasurementTimeRemainingNameLabel.TabIndex = 18;
            this.MeasurementTimeRemainingNameLabel.Text = "Time Remaining:";
            // 
            // MeasurementRelativeHumidityLabel
            // 
            this.MeasurementRelativeHumidityLabel.BackColor = System.Drawing.SystemColors.Control;
            this.MeasurementRelativeHumidityLabel.Location = new System.Drawing.Point(134, 160);
            this.MeasurementRelativeHumidityLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementRelativeHumidityLabel.Name = "MeasurementRelativeHumidityLabel";
            this.MeasurementRelativeHumidityLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementRelativeHumidityLabel.TabIndex = 17;
            this.MeasurementRelativeHumidityLabel.Text = "(detecting)";
            // 
            // MeasurementMassFlowLabel
            // 
            this.MeasurementMassFlowLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementMassFlowLabel.Location = new System.Drawing.Point(134, 140);
            this.MeasurementMassFlowLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementMassFlowLabel.Name = "MeasurementMassFlowLabel";
            this.MeasurementMassFlowLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementMassFlowLabel.TabIndex = 16;
            this.MeasurementMassFlowLabel.Text = "(detecting)";
            // 
            // MeasurementVolumetricFlowLabel
            // 
            this.MeasurementVolumetricFlowLabel.BackColor = System.Drawing.SystemColors.Control;
            this.MeasurementVolumetricFlowLabel.Location = new System.Drawing.Point(134, 120);
            this.MeasurementVolumetricFlowLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementVolumetricFlowLabel.Name = "MeasurementVolumetricFlowLabel";
            this.MeasurementVolumetricFlowLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementVolumetricFlowLabel.TabIndex = 14;
            this.MeasurementVolumetricFlowLabel.Text = "(detecting)";
            // 
            // MeasurementTempLabel
            // 
            this.MeasurementTempLabel.Location = new System.Drawing.Point(134, 80);
            this.MeasurementTempLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementTempLabel.Name = "MeasurementTempLabel";
            this.MeasurementTempLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementTempLabel.TabIndex = 12;
            this.MeasurementTempLabel.Text = "(detecting)";
            // 
            // MeasurementBaroPressureLabel
            // 
            this.MeasurementBaroPressureLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementBaroPressureLabel.Location = new System.Drawing.Point(134, 60);
            this.MeasurementBaroPressureLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementBaroPressureLabel.Name = "MeasurementBaroPressureLabel";
            this.MeasurementBaroPressureLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementBaroPressureLabel.TabIndex = 11;
            this.MeasurementBaroPressureLabel.Text = "(detecting)";
            // 
            // MeasurementGaugePressureLabel
            // 
            this.MeasurementGaugePressureLabel.Location = new System.Drawing.Point(134, 40);
            this.MeasurementGaugePressureLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementGaugePressureLabel.Name = "MeasurementGaugePressureLabel";
            this.MeasurementGaugePressureLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementGaugePressureLabel.TabIndex = 10;
            this.MeasurementGaugePressureLabel.Text = "(detecting)";
            // 
            // MeasurementAbsolutePressureLabel
            // 
            this.MeasurementAbsolutePressureLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementAbsolutePressureLabel.Location = new System.Drawing.Point(134, 20);
            this.MeasurementAbsolutePressureLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MeasurementAbsolutePressureLabel.Name = "MeasurementAbsolutePressureLabel";
            this.MeasurementAbsolutePressureLabel.Size = new System.Drawing.Size(100, 20);
            this.MeasurementAbsolutePressureLabel.TabIndex = 9;
            this.MeasurementAbsolutePressureLabel.Text = "(detecting)";
            // 
            // MeasurementRelativeHumidityNameLabel
            // 
            this.MeasurementRelativeHumidityNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.MeasurementRelativeHumidityNameLabel.Location = new System.Drawing.Point(6, 160);
            this.MeasurementRelativeHumidityNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementRelativeHumidityNameLabel.Name = "MeasurementRelativeHumidityNameLabel";
            this.MeasurementRelativeHumidityNameLabel.Size = new System.Drawing.Size(135, 20);
            this.MeasurementRelativeHumidityNameLabel.TabIndex = 8;
            this.MeasurementRelativeHumidityNameLabel.Text = "Relative Humidity:";
            // 
            // MeasurementMassFlowNameLabel
            // 
            this.MeasurementMassFlowNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementMassFlowNameLabel.Location = new System.Drawing.Point(6, 140);
            this.MeasurementMassFlowNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementMassFlowNameLabel.Name = "MeasurementMassFlowNameLabel";
            this.MeasurementMassFlowNameLabel.Size = new System.Drawing.Size(135, 20);
            this.MeasurementMassFlowNameLabel.TabIndex = 7;
            this.MeasurementMassFlowNameLabel.Text = "Mass Flow:";
            // 
            // MeasurementVolumetricFlowNameLabel
            // 
            this.MeasurementVolumetricFlowNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.MeasurementVolumetricFlowNameLabel.Location = new System.Drawing.Point(6, 120);
            this.MeasurementVolumetricFlowNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementVolumetricFlowNameLabel.Name = "MeasurementVolumetricFlowNameLabel";
            this.MeasurementVolumetricFlowNameLabel.Size = new System.Drawing.Size(135, 20);
            this.MeasurementVolumetricFlowNameLabel.TabIndex = 5;
            this.MeasurementVolumetricFlowNameLabel.Text = "Vol Flow:";
            // 
            // MeasurementTempNameLabel
            // 
            this.MeasurementTempNameLabel.AutoSize = true;
            this.MeasurementTempNameLabel.Location = new System.Drawing.Point(6, 80);
            this.MeasurementTempNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementTempNameLabel.Name = "MeasurementTempNameLabel";
            this.MeasurementTempNameLabel.Size = new System.Drawing.Size(130, 20);
            this.MeasurementTempNameLabel.TabIndex = 3;
            this.MeasurementTempNameLabel.Text = "Temp:";
            // 
            // MeasurementBaroPressureNameLabel
            // 
            this.MeasurementBaroPressureNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementBaroPressureNameLabel.Location = new System.Drawing.Point(6, 60);
            this.MeasurementBaroPressureNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementBaroPressureNameLabel.Name = "MeasurementBaroPressureNameLabel";
            this.MeasurementBaroPressureNameLabel.Size = new System.Drawing.Size(135, 20);
            this.MeasurementBaroPressureNameLabel.TabIndex = 2;
            this.MeasurementBaroPressureNameLabel.Text = "Baro Pressure:";
            // 
            // MeasurementGaugePressureNameLabel
            // 
            this.MeasurementGaugePressureNameLabel.AutoSize = true;
            this.MeasurementGaugePressureNameLabel.Location = new System.Drawing.Point(6, 40);
            this.MeasurementGaugePressureNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementGaugePressureNameLabel.Name = "MeasurementGaugePressureNameLabel";
            this.MeasurementGaugePressureNameLabel.Size = new System.Drawing.Size(130, 20);
            this.MeasurementGaugePressureNameLabel.TabIndex = 1;
            this.MeasurementGaugePressureNameLabel.Text = "Gauge Pressure:";
            // 
            // MeasurementAbsolutePressureNameLabel
            // 
            this.MeasurementAbsolutePressureNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.MeasurementAbsolutePressureNameLabel.Location = new System.Drawing.Point(6, 20);
            this.MeasurementAbsolutePressureNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MeasurementAbsolutePressureNameLabel.Name = "MeasurementAbsolutePressureNameLabel";
            this.MeasurementAbsolutePressureNameLabel.Size = new System.Drawing.Size(135, 20);
            this.MeasurementAbsolutePressureNameLabel.TabIndex = 0;
            this.MeasurementAbsolutePressureNameLabel.Text = "Abs Pressure:";
            // 
            // groupBox2
            // 
            this.groupBox2.AutoSize = true;
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.TempSourceLabel);
            this.groupBox2.Controls.Add(this.TempSourceNameLabel);
            this.groupBox2.Controls.Add(this.RelativeHumidityLabel);
            this.groupBox2.Controls.Add(this.MassFlowLabel);
            this.groupBox2.Controls.Add(this.VolumetricFlowLabel);
            this.groupBox2.Controls.Add(this.TempLabel);
            this.groupBox2.Controls.Add(this.BaroPressureLabel);
            this.groupBox2.Controls.Add(this.GaugePressureLabel);
            this.groupBox2.Controls.Add(this.AbsolutePressureLabel);
            this.groupBox2.Controls.Add(this.RelativeHumidityNameLabel);
            this.groupBox2.Controls.Add(this.MassFlowNameLabel);
            this.groupBox2.Controls.Add(this.VolumetricFlowNameLabel);
            this.groupBox2.Controls.Add(this.TempNameLabel);
            this.groupBox2.Controls.Add(this.BaroPressureNameLabel);
            this.groupBox2.Controls.Add(this.GaugePressureNameLabel);
            this.groupBox2.Controls.Add(this.AbsolutePressureNameLabel);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(6, 25);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(244, 242);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Live:";
            // 
            // TempSourceLabel
            // 
            this.TempSourceLabel.BackColor = System.Drawing.Color.LightGray;
            this.TempSourceLabel.Location = new System.Drawing.Point(138, 100);
            this.TempSourceLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.TempSourceLabel.Name = "TempSourceLabel";
            this.TempSourceLabel.Size = new System.Drawing.Size(100, 20);
            this.TempSourceLabel.TabIndex = 19;
            this.TempSourceLabel.Text = "(detecting)";
            // 
            // TempSourceNameLabel
            // 
            this.TempSourceNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.TempSourceNameLabel.Location = new System.Drawing.Point(10, 100);
            this.TempSourceNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.TempSourceNameLabel.Name = "TempSourceNameLabel";
            this.TempSourceNameLabel.Size = new System.Drawing.Size(130, 20);
            this.TempSourceNameLabel.TabIndex = 18;
            this.TempSourceNameLabel.Text = "Temp Source:";
            // 
            // RelativeHumidityLabel
            // 
            this.RelativeHumidityLabel.BackColor = System.Drawing.SystemColors.Control;
            this.RelativeHumidityLabel.Location = new System.Drawing.Point(138, 160);
            this.RelativeHumidityLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.RelativeHumidityLabel.Name = "RelativeHumidityLabel";
            this.RelativeHumidityLabel.Size = new System.Drawing.Size(100, 20);
            this.RelativeHumidityLabel.TabIndex = 17;
            this.RelativeHumidityLabel.Text = "(detecting)";
            // 
            // MassFlowLabel
            // 
            this.MassFlowLabel.BackColor = System.Drawing.Color.LightGray;
            this.MassFlowLabel.Location = new System.Drawing.Point(138, 140);
            this.MassFlowLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.MassFlowLabel.Name = "MassFlowLabel";
            this.MassFlowLabel.Size = new System.Drawing.Size(100, 20);
            this.MassFlowLabel.TabIndex = 16;
            this.MassFlowLabel.Text = "(detecting)";
            // 
            // VolumetricFlowLabel
            // 
            this.VolumetricFlowLabel.BackColor = System.Drawing.SystemColors.Control;
            this.VolumetricFlowLabel.Location = new System.Drawing.Point(138, 120);
            this.VolumetricFlowLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.VolumetricFlowLabel.Name = "VolumetricFlowLabel";
            this.VolumetricFlowLabel.Size = new System.Drawing.Size(100, 20);
            this.VolumetricFlowLabel.TabIndex = 14;
            this.VolumetricFlowLabel.Text = "(detecting)";
            // 
            // TempLabel
            // 
            this.TempLabel.AutoSize = true;
            this.TempLabel.Location = new System.Drawing.Point(138, 80);
            this.TempLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.TempLabel.Name = "TempLabel";
            this.TempLabel.Size = new System.Drawing.Size(100, 20);
            this.TempLabel.TabIndex = 12;
            this.TempLabel.Text = "(detecting)";
            // 
            // BaroPressureLabel
            // 
            this.BaroPressureLabel.BackColor = System.Drawing.Color.LightGray;
            this.BaroPressureLabel.Location = new System.Drawing.Point(138, 60);
            this.BaroPressureLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.BaroPressureLabel.Name = "BaroPressureLabel";
            this.BaroPressureLabel.Size = new System.Drawing.Size(100, 20);
            this.BaroPressureLabel.TabIndex = 11;
            this.BaroPressureLabel.Text = "(detecting)";
            // 
            // GaugePressureLabel
            // 
            this.GaugePressureLabel.AutoSize = true;
            this.GaugePressureLabel.Location = new System.Drawing.Point(138, 40);
            this.GaugePressureLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.GaugePressureLabel.Name = "GaugePressureLabel";
            this.GaugePressureLabel.Size = new System.Drawing.Size(100, 20);
            this.GaugePressureLabel.TabIndex = 10;
            this.GaugePressureLabel.Text = "(detecting)";
            // 
            // AbsolutePressureLabel
            // 
            this.AbsolutePressureLabel.BackColor = System.Drawing.Color.LightGray;
            this.AbsolutePressureLabel.Location = new System.Drawing.Point(138, 20);
            this.AbsolutePressureLabel.MinimumSize = new System.Drawing.Size(100, 20);
            this.AbsolutePressureLabel.Name = "AbsolutePressureLabel";
            this.AbsolutePressureLabel.Size = new System.Drawing.Size(100, 20);
            this.AbsolutePressureLabel.TabIndex = 9;
            this.AbsolutePressureLabel.Text = "(detecting)";
            // 
            // RelativeHumidityNameLabel
            // 
            this.RelativeHumidityNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.RelativeHumidityNameLabel.Location = new System.Drawing.Point(10, 160);
            this.RelativeHumidityNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.RelativeHumidityNameLabel.Name = "RelativeHumidityNameLabel";
            this.RelativeHumidityNameLabel.Size = new System.Drawing.Size(135, 20);
            this.RelativeHumidityNameLabel.TabIndex = 8;
            this.RelativeHumidityNameLabel.Text = "Relative Humidity:";
            // 
            // MassFlowNameLabel
            // 
            this.MassFlowNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.MassFlowNameLabel.Location = new System.Drawing.Point(10, 140);
            this.MassFlowNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.MassFlowNameLabel.Name = "MassFlowNameLabel";
            this.MassFlowNameLabel.Size = new System.Drawing.Size(130, 20);
            this.MassFlowNameLabel.TabIndex = 7;
            this.MassFlowNameLabel.Text = "Mass Flow:";
            // 
            // VolumetricFlowNameLabel
            // 
            this.VolumetricFlowNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.VolumetricFlowNameLabel.Location = new System.Drawing.Point(10, 120);
            this.VolumetricFlowNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.VolumetricFlowNameLabel.Name = "VolumetricFlowNameLabel";
            this.VolumetricFlowNameLabel.Size = new System.Drawing.Size(130, 20);
            this.VolumetricFlowNameLabel.TabIndex = 5;
            this.VolumetricFlowNameLabel.Text = "Vol Flow:";
            // 
            // TempNameLabel
            // 
            this.TempNameLabel.Location = new System.Drawing.Point(10, 80);
            this.TempNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.TempNameLabel.Name = "TempNameLabel";
            this.TempNameLabel.Size = new System.Drawing.Size(130, 20);
            this.TempNameLabel.TabIndex = 3;
            this.TempNameLabel.Text = "Temp:";
            // 
            // BaroPressureNameLabel
            // 
            this.BaroPressureNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.BaroPressureNameLabel.Location = new System.Drawing.Point(10, 60);
            this.BaroPressureNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.BaroPressureNameLabel.Name = "BaroPressureNameLabel";
            this.BaroPressureNameLabel.Size = new System.Drawing.Size(135, 20);
            this.BaroPressureNameLabel.TabIndex = 2;
            this.BaroPressureNameLabel.Text = "Baro Pressure:";
            // 
            // GaugePressureNameLabel
            // 
            this.GaugePressureNameLabel.AutoSize = true;
            this.GaugePressureNameLabel.Location = new System.Drawing.Point(10, 40);
            this.GaugePressureNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.GaugePressureNameLabel.Name = "GaugePressureNameLabel";
            this.GaugePressureNameLabel.Size = new System.Drawing.Size(130, 20);
            this.GaugePressureNameLabel.TabIndex = 1;
            this.GaugePressureNameLabel.Text = "Gauge Pressure:";
            // 
            // AbsolutePressureNameLabel
            // 
            this.AbsolutePressureNameLabel.BackColor = System.Drawing.Color.LightGray;
            this.AbsolutePressureNameLabel.Location = new System.Drawing.Point(10, 20);
            this.AbsolutePressureNameLabel.MinimumSize = new System.Drawing.Size(130, 20);
            this.AbsolutePressureNameLabel.Name = "AbsolutePressureNameLabel";
            this.AbsolutePressureNameLabel.Size = new System.Drawing.Size(135, 20);
            this.AbsolutePressureNameLabel.TabIndex = 0;
            this.AbsolutePressureNameLabel.Text = "Abs Pressure:";
            // 
            // groupBox5
            // 
            this.groupBox5.AutoSize = true;
            this.groupBox5.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox5.Controls.Add(this.LargeMeasurementLabel);
            this.groupBox5.Controls.Add(this.LargeMeasurementNameLabel);
            this.groupBox5.Controls.Add(this.SecondsTextBox);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.OfflineIndicatorLabel);
            this.groupBox5.Controls.Add(this.UnlockScreenButton);
            this.groupBox5.Controls.Add(this.LockScreenButton);
            this.groupBox5.Controls.Add(this.AbortMeasurementButton);
            this.groupBox5.Controls.Add(this.StartMeasurementButton);
            this.groupBox5.Controls.Add(this.TareButton);
            this.groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox5.Location = new System.Drawing.Point(3, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(749, 128);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Device Commands";
            // 
            // LargeMeasurementLabel
            // 
            this.LargeMeasurementLabel.AutoSize = true;
            this.LargeMeasurementLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LargeMeasurementLabel.Location = new System.Drawing.Point(523, 54);
            this.LargeMeasurementLabel.Name = "LargeMeasurementLabel";
            this.LargeMeasurementLabel.Size = new System.Drawing.Size(0, 39);
            this.LargeMeasurementLabel.TabIndex = 10;
            // 
            // LargeMeasurementNameLabel
            // 
            this.LargeMeasurementNameLabel.AutoSize = true;
            this.LargeMeasurementNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LargeMeasurementNameLabel.Location = new System.Drawing.Point(474, 24);
            this.LargeMeasurementNameLabel.Name = "LargeMeasurementNameLabel";
            this.LargeMeasurementNameLabel.Size = new System.Drawing.Size(0, 24);
            this.LargeMeasurementNameLabel.TabIndex = 9;
            // 
            // SecondsTextBox
            // 
            this.SecondsTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SecondsTextBox.Location = new System.Drawing.Point(228, 33);
            this.SecondsTextBox.Name = "SecondsTextBox";
            this.SecondsTextBox.Size = new System.Drawing.Size(67, 23);
            this.SecondsTextBox.TabIndex = 8;
            this.SecondsTextBox.Text = "10";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(155, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 17);
            this.label4.TabIndex = 7;
            this.label4.Text = "Seconds:";
            // 
            // OfflineIndicatorLabel
            // 
            this.OfflineIndicatorLabel.AutoSize = true;
            this.OfflineIndicatorLabel.ForeColor = System.Drawing.Color.Red;
            this.OfflineIndicatorLabel.Location = new System.Drawing.Point(176, 1);
            this.OfflineIndicatorLabel.Name = "OfflineIndicatorLabel";
            this.OfflineIndicatorLabel.Size = new System.Drawing.Size(90, 24);
            this.OfflineIndicatorLabel.TabIndex = 6;
            this.OfflineIndicatorLabel.Text = "OFFLINE";
            // 
            // UnlockScreenButton
            // 
            this.UnlockScreenButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnlockScreenButton.Location = new System.Drawing.Point(155, 64);
            this.UnlockScreenButton.Name = "UnlockScreenButton";
            this.UnlockScreenButton.Size = new System.Drawing.Size(140, 30);
            this.UnlockScreenButton.TabIndex = 5;
            this.UnlockScreenButton.Text = "Unlock Screen";
            this.UnlockScreenButton.UseVisualStyleBackColor = true;
            this.UnlockScreenButton.Click += new System.EventHandler(this.UnlockScreenButton_Click);
            // 
            // LockScreenButton
            // 
            this.LockScreenButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LockScreenButton.Location = new System.Drawing.Point(9, 64);
            this.LockScreenButton.Name = "LockScreenButton";
            this.LockScreenButton.Size = new System.Drawing.Size(140, 30);
            this.LockScreenButton.TabIndex = 4;
            this.LockScreenButton.Text = "Lock Screen";
            this.LockScreenButton.UseVisualStyleBackColor = true;
            this.LockScreenButton.Click += new System.EventHandler(this.LockScreenButton_Click);
            // 
            // AbortMeasurementButton
            // 
            this.AbortMeasurementButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AbortMeasurementButton.Location = new System.Drawing.Point(301, 28);
            this.AbortMeasurementButton.Name = "AbortMeasurementButton";
            this.AbortMeasurementButton.Size = new System.Drawing.Size(140, 30);
            this.AbortMeasurementButton.TabIndex = 3;
            this.AbortMeasurementButton.Text = "Abort Measurement";
            this.AbortMeasurementButton.UseVisualStyleBackColor = true;
            this.AbortMeasurementButton.Click += new System.EventHandler(this.AbortMeasurementButton_Click);
            // 
            // StartMeasurementButton
            // 
            this.StartMeasurementButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartMeasurementButton.Location = new System.Drawing.Point(9, 28);
            this.StartMeasurementButton.Name = "StartMeasurementButton";
            this.StartMeasurementButton.Size = new System.Drawing.Size(140, 30);
            this.StartMeasurementButton.TabIndex = 1;
            this.StartMeasurementButton.Text = "Start Measurement";
            this.StartMeasurementButton.UseVisualStyleBackColor = true;
            this.StartMeasurementButton.Click += new System.EventHandler(this.StartMeasurementButton_Click);
            // 
            // TareButton
            // 
            this.TareButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TareButton.Location = new System.Drawing.Point(301, 64);
            this.TareButton.Name = "TareButton";
            this.TareButton.Size = new System.Drawing.Size(100, 30);
            this.TareButton.TabIndex = 0;
            this.TareButton.Text = "Tare";
            this.TareButton.UseVisualStyleBackColor = true;
            this.TareButton.Click += new System.EventHandler(this.TareButton_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.LightGray;
            this.label1.Location = new System.Drawing.Point(6, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "Baro Press:";
            // 
            // BaroPressureUnitsLabel
            // 
            this.BaroPressureUnitsLabel.BackColor = System.Drawing.Color.LightGray;
            this.BaroPressureUnitsLabel.Location = new System.Drawing.Point(104, 60);
            this.BaroPressureUnitsLabel.MinimumSize = new System.Drawing.Size(140, 20);
            this.BaroPressureUnitsLabel.Name = "BaroPressureUnitsLabel";
            this.BaroPressureUnitsLabel.Size = new System.Drawing.Size(140, 20);
            this.BaroPressureUnitsLabel.TabIndex = 9;
            this.BaroPressureUnitsLabel.Text = "(detecting)";
            // 
            // FPDeviceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox1);
            this.Name = "FPDeviceView";
            this.Size = new System.Drawing.Size(785, 453);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
