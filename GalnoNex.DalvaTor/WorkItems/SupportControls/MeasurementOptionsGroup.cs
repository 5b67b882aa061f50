/*
 * Edits a formula and units for each of six readings, enables the rows the attached device
 * supports, and tests the formulas against that device. Each override property reads or writes its
 * row's MeasurementOverride directly. Device must be set before testing, because every non-empty
 * expression is sent to Device.MeasurementOverrideList.TestExpression. Results go to the rich text
 * box under a header that lists the variable names formulas may use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvira.Devices;
using GalnoNex.Infrastructure.Interface.ViewItems;

namespace GalnoNex.DalvaTor.WorkItems.SupportControls
{
    public partial class MeasurementOptionsGroup : UserControl
    {
        private DeviceWrapper _Device;
        public DeviceWrapper Device
        {
            get { return _Device; }
            // The field is stored before AttachDevice runs; assigning null stores null but leaves
            // each row's Enabled state as the last device set it.
            set
            {
                _Device = value;
                AttachDevice(value);
            }
        }

        public MeasurementOverride PressureOverride
        {
            get
            {
                return pressureControl.MeasurementOverride;
            }
            set
            {
                pressureControl.MeasurementOverride = value;
            }
        }

        public MeasurementOverride TemperatureOverride
        {
            get
            {
                return temperatureControl.MeasurementOverride;
            }
            set
            {
                temperatureControl.MeasurementOverride = value;
            }
        }

        public MeasurementOverride VolumeOverride
        {
            get
            {
                return volumeControl.MeasurementOverride;
            }
            set
            {
                volumeControl.MeasurementOverride = value;
            }
        }

        public MeasurementOverride MassOverride
        {
            get
            {
                return massControl.MeasurementOverride;
            }
            set
            {
                massControl.MeasurementOverride = value;
            }
        }

        public MeasurementOverride SetPointOverride
        {
            get
            {
                return setpointControl.MeasurementOverride;
            }
            set
            {
                setpointControl.MeasurementOverride = value;
            }
        }

        public MeasurementOverride TotalOverride
        {
            get
            {
                return totalControl.MeasurementOverride;
            }
            set
            {
                totalControl.MeasurementOverride = value;
            }
        }

        public MeasurementOptionsGroup()
        {
            InitializeComponent();
            // Writes the header at construction so the variable list shows before any test runs.
            ResetTextBox();
        }

        private void AttachDevice(DeviceWrapper wrapper)
        {
            // Only Enabled changes; a disabled row keeps its Expression, and TestAllExpressions
            // still tests it if that is not empty.
            if (wrapper != null)
            {
                pressureControl.Enabled = wrapper.HasPressure;
                temperatureControl.Enabled = wrapper.HasTemperature;
                volumeControl.Enabled = wrapper.HasVolumetricFlow;
                massControl.Enabled = wrapper.HasMassFlow;
                setpointControl.Enabled = wrapper.IsController;
                totalControl.Enabled = wrapper.HasTotalizer;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (Device != null)
            {
                // Clears the old log so only this run's results follow the header; the returned
                // pass or fail is not used here.
                ResetTextBox();
                TestAllExpressions();
            }
        }

        public bool TestAllExpressions()
        {
            // The && chain stops at the first failure: if Temperature fails, then Volumetric Flow,
            // Mass Flow, Set Point and Total are neither tested nor logged, and false is returned.
            // The leading true does not change the result.
            return true && TestExpression(pressureControl, "Pressure")
                && TestExpression(temperatureControl, "Temperature")
                && TestExpression(volumeControl, "Volumetric Flow")
                && TestExpression(massControl, "Mass Flow")
                && TestExpression(setpointControl, "Set Point")
                && TestExpression(totalControl, "Total");
        }

        private void ResetTextBox()
        {
            richTextBox1.Text = "";
            AddText("Available variables are:");
            AddText("Pressure = " + MeasurementOverrideList.PRESSURE_VARIABLE_NAME);
            AddText("Temperature = " + MeasurementOverrideList.TEMPERATURE_VARIABLE_NAME);
            AddText("Volumetric Flow = " + MeasurementOverrideList.VOLUME_VARIABLE_NAME);
            AddText("Mass Flow = " + MeasurementOverrideList.MASS_VARIABLE_NAME);
            AddText("Set Point = " + MeasurementOverrideList.SET_POINT_VARIABLE_NAME);
            AddText("Total = " + MeasurementOverrideList.TOTAL_VARIABLE_NAME);
            AddText("--------------------------------------------------------");
        }

        private void AddText(string text)
        {
            // Reassigns the whole Text with a CRLF ending, then moves the caret to the end and
            // scrolls so the newest line stays visible.
            richTextBox1.Text = richTextBox1.Text + text + "\r\n";
            richTextBox1.SelectionStart = richTextBox1.Text.Length;
            richTextBox1.ScrollToCaret();
        }

        private bool TestExpression(MeasurementOptionsControl control, string descript)
        {
            // A null or empty expression counts as passed and logs nothing. A pass logs as "Mass
            // Flow: Passed / <result> <units>" with the row's units; a failure logs the result
            // text without units.
            if (!string.IsNullOrEmpty(control.Expression))
            {
                string result;
                bool passed = Device.MeasurementOverrideList.TestExpression(Device, control.Expression, out result);
                if (passed)
                    AddText(descript + ": Passed / " + result + " " + control.Units);
                else
                    AddText(descript + ": Failed / " + result);
                return passed;
            }
            return true;
        }
    }
}
