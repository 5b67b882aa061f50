/*
 * Shows a device's readings and alarms. Wire picks the initial center reading from the model type
 * and subscribes to the device's Alarm event. UpdateDisplay fills the corner labels and the large
 * center value from a parameter list. Clicking a corner label changes which parameter is shown in
 * the center and sets needsResize, which the next UpdateDisplay acts on. An alarm swaps the
 * background, colors the label that raised it and plays a beep. Clicking any child control clears
 * the alarm, and a 10 second timer resets the alarm state.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GalnoNex.Infrastructure.Interface.Measurement;
using GalnoNex.DalvaTor;
using Microsoft.Practices.CompositeUI.Utility;
using System.Runtime.InteropServices;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace GalnoNex.DalvaTor.SupportControls
{
    public partial class Display : UserControl
    {
        /// <summary>
        /// Set only by Wire; TareOrTotal and clicks on the Total label call Tare on it, so Wire
        /// must run first.
        /// </summary>
        private DalvaTor _device;
        /// <summary>
        /// The label colored by the latest alarm; it keeps that value when a later alarm's type has
        /// no matching label.
        /// </summary>
        private Label alarm_label;

        /// <summary>
        /// Matches the designer size and is the base that resize scales the height from.
        /// </summary>
        private int start_width = 220;
        private int start_height = 108;
        /// <summary>
        /// Set by label clicks and TareOrTotal, and reset by UpdateDisplay when it performs the
        /// resize.
        /// </summary>
        public bool needsResize = false;

        /// <summary>
        /// Flag 4 is SND_MEMORY, so the byte array is played as an in-memory wave; without
        /// SND_ASYNC the call returns only after the beep ends.
        /// </summary>
        [DllImport("winmm.dll", SetLastError = true)]
        private static extern bool PlaySound(byte[] pszSound, IntPtr hMod, Int32 sf);
        /// <summary>
        /// Filled once in the constructor from the BEEP resource stream.
        /// </summary>
        private byte[] m_soundBytes;
        private Timer alarm_timer = new Timer();
        /// <summary>
        /// None becomes Active on the first alarm event, Active becomes Cleared when the user
        /// clicks, and Cleared ignores further alarms. The state returns to None on a timer tick or
        /// when UpdateDisplay sees no alarmed parameter.
        /// </summary>
        private enum AlarmStatus { None, Active, Cleared };
        private AlarmStatus alarm_status = AlarmStatus.None;
        
        public ParameterType centerDisplay = ParameterType.Pressure;
        private bool allow_resize = false;
        public bool Allow_Resize
        {
            get { return allow_resize; }
            set { allow_resize = value; }
        }
        /// <summary>
        /// Click handlers are attached after InitializeComponent so the loop finds every designer
        /// label. Labels that also change the center therefore clear the alarm on the same click.
        /// </summary>
        public Display()
        {
            Trace.WriteLine("Display loading");
            InitializeComponent();
            Trace.WriteLine("Display loaded");
            SetStyle(
                   ControlStyles.OptimizedDoubleBuffer |
                   ControlStyles.AllPaintingInWmPaint, true);
            Height = start_height;
            Width = start_width;
            Trace.WriteLine("Display size set: " + Width + " x " + Height);
            alarm_timer.Interval = 10000;
            alarm_timer.Tick += new EventHandler(alarm_timer_Tick);
            m_soundBytes = new byte[Properties.Resources.BEEP.Length];
            Properties.Resources.BEEP.Read(m_soundBytes, 0, (Int32)Properties.Resources.BEEP.Length);
            foreach (Control c in Controls)
                c.Click += new EventHandler(ClearAlarm);
        }

        private void Display_Click(object sender, EventArgs e)
        {
            ClearAlarm();
        }

        /// <summary>
        /// ClearAlarm alone would leave Cleared; forcing None lets the next alarm beep again.
        /// </summary>
        void alarm_timer_Tick(object sender, EventArgs e)
        {
            ClearAlarm();
            alarm_status = AlarmStatus.None;
            alarm_timer.Stop();
        }
        /// <summary>
        /// Same rule as a click on the Total label: the "Tare" text is set by UpdateDisplay when
        /// the list has no Total parameter.
        /// </summary>
        public void TareOrTotal()
        {
            if (TotalData.Text == "Tare")
                _device.Tare();
            else 
                centerDisplay = ParameterType.Total;
            needsResize = true;
        }
        public void Wire(DalvaTor d)
        {
            _device = d;
            // Model prefixes other than M, L, V and P keep the current center choice, which starts
            // as Pressure.
            if (d.DeviceInfo.ModelType.StartsWith("M"))
                centerDisplay = ParameterType.MassFlow;
            else if (d.DeviceInfo.ModelType.StartsWith("L") || d.DeviceInfo.ModelType.StartsWith("V"))
                centerDisplay = ParameterType.VolumetricFlow;
            else if (d.DeviceInfo.ModelType.StartsWith("P"))
                centerDisplay = ParameterType.Pressure;
            _device.Alarm += new EventHandler<DataEventArgs<MeasurementParameter>>(_device_Alarm);
        }

        void _device_Alarm(object sender, DataEventArgs<MeasurementParameter> e)
        {
            // After the two checks the state is always Active, so each alarm event that is not
            // ignored plays the beep. Any failure of the native call is swallowed.
            if (alarm_status == AlarmStatus.Cleared)
                return;
            if (alarm_status == AlarmStatus.None)
                alarm_status = AlarmStatus.Active;
            try
            {
                if (alarm_status == AlarmStatus.Active)
                    PlaySound(m_soundBytes, IntPtr.Zero, 4);
            }
            catch { }
            Application.DoEvents();
            BackgroundImage = Properties.Resources.display_alarm;
            System.Drawing.Color c;
            // The color comes from the low limit for low alarms and from the high limit otherwise.
            if (e.Data.AlarmType == AlarmType.Low)
                c = e.Data.LowAlarmValue.color;
            else
                c = e.Data.HighAlarmValue.color;

            // Only the five data labels can be colored; SetPoint, Gas and other types reuse the
            // previous alarm_label, or color nothing if no alarm has been seen yet.
            switch (e.Data.Type)
            {
                case ParameterType.Pressure:
                    alarm_label = PressureData;
                    break;
                case ParameterType.Temperature:
                    alarm_label = TemperatureData;
                    break;
                case ParameterType.VolumetricFlow:
                    alarm_label = VolumetricData;
                    break;
                case ParameterType.MassFlow:
                    alarm_label = MassData;
                    break;
                case ParameterType.Total:
                    alarm_label = TotalData;
                    break;
                default:
                    break;
            }
            if (alarm_label != null)
                alarm_label.ForeColor = c;
            // After a 10 second Interval, the tick restores the normal display and resets the
            // state.
            alarm_timer.Start();
            Application.DoEvents();

        }

        private void label_Click(object sender, EventArgs e)
        {
            Label l = (Label)sender;
            // The center choice takes effect on the next UpdateDisplay, which looks for a
            // parameter of this type.
            if (sender == VolumetricData)
                centerDisplay = ParameterType.VolumetricFlow;
            else if (sender == MassData)
                centerDisplay = ParameterType.MassFlow;
            else if (sender == TemperatureData)
                centerDisplay = ParameterType.Temperature;
            else if (sender == PressureData)
                centerDisplay = ParameterType.Pressure;
            else if (sender == TotalData)
            {
                if (TotalData.Text == "Tare")
                    _device.Tare();
                else
                    centerDisplay = ParameterType.Total;
            }
            else if (sender == SetPointData)
                centerDisplay = ParameterType.SetPoint;
            needsResize = true;
        }

        private void Display_Resize(object sender, EventArgs e)
        {
            Trace.WriteLine("Display resized: " + Width + " x " + Height);
        }
        /// <summary>
        /// Runs only when Allow_Resize is set and keeps the original aspect ratio. For example, a
        /// width of 440 gives percent 2.0 and a height of 216. MainType is placed directly above
        /// Units and Gas directly below it. Any exception is swallowed.
        /// </summary>
        private void resize()
        {
            try
            {
            if (allow_resize)
            {
                double percent = (double)Width / start_width;
                Height = (int)(start_height * percent);
                resize_font(PressureData, percent, AnchorStyles.Top, AnchorStyles.Left);
                resize_font(TemperatureData, percent, AnchorStyles.Top, AnchorStyles.None);
                resize_font(SetPointData, percent, AnchorStyles.Top, AnchorStyles.Right);
                resize_font(VolumetricData, percent, AnchorStyles.Bottom, AnchorStyles.Left);
                resize_font(MassData, percent, AnchorStyles.Bottom, AnchorStyles.None);
                resize_font(TotalData, percent, AnchorStyles.Bottom, AnchorStyles.Right);
                resize_font(Units, percent, AnchorStyles.None, AnchorStyles.Right);
                resize_font(MainType, percent, AnchorStyles.None, AnchorStyles.Right);
                MainType.Location = new System.Drawing.Point(MainType.Location.X, Units.Location.Y - MainType.Height);
                resize_font(Gas, percent, AnchorStyles.None, AnchorStyles.Right);
                Gas.Location = new System.Drawing.Point(Gas.Location.X, Units.Location.Y + Gas.Height);
                resize_center(percent);

            }
            }
            catch { }

        }
        private void resize_font(Label l, double percent, System.Windows.Forms.AnchorStyles vert, System.Windows.Forms.AnchorStyles hor)
        {
        }
        private void resize_center(double percent)
        {
        }


        public void UpdateDisplay(MeasurementParameterList mParams)
        {
            try
            {
                // Hides all data labels first, so parameters missing from this list stay hidden.
                // Center, Units and MainType are not hidden and keep their last text.
                PressureData.Visible = false;
                TemperatureData.Visible = false;
                MassData.Visible = false;
                VolumetricData.Visible = false;
                SetPointData.Visible = false;
                Gas.Visible = false;
                TotalData.Visible = false;
                bool active = false;
                foreach (MeasurementParameter mp in mParams)
                {
                    if (mp.Type == ParameterType.Pressure)
                    {
                        PressureData.Text = mp.Units + "\r" + mp.CurrentValue;
                        PressureData.Visible = true;
                    }
                    else if (mp.Type == ParameterType.Temperature)
                    {
                        TemperatureData.Visible = true;
                        TemperatureData.Text = mp.Units + "\r" + mp.CurrentValue;
                    }
                    else if (mp.Type == ParameterType.MassFlow)
                    {
                        MassData.Visible = true;
                        MassData.Text = mp.CurrentValue + "\r" + mp.Units;
                    }
                    else if (mp.Type == ParameterType.VolumetricFlow)
                    {
                        VolumetricData.Visible = true;
                        VolumetricData.Text = mp.CurrentValue + "\r" + mp.Units;
                    }
                    else if (mp.Type == ParameterType.SetPoint)
                    {
                        SetPointData.Visible = true;
                        SetPointData.Text = mp.Name + "\r" + mp.CurrentValue;
                    }
                    else if (mp.Type == ParameterType.Gas)
                    {
                        Gas.Visible = true;
                        Gas.Text = mp.CurrentValue;
                    }
                    else if (mp.Type == ParameterType.Total)
                    {
                        TotalData.Visible = true;
                        TotalData.Text = mp.CurrentValue + "\r" + mp.Name;
                    }
                    // This check runs after each parameter, so a Total parameter later in the list
                    // replaces "Tare". An empty list skips the loop and leaves TotalData hidden.
                    if (!TotalData.Visible)
                    {
                        TotalData.Visible = true;
                        TotalData.Text = "Tare";
                    }
                    // If no parameter matches centerDisplay, the center keeps its previous value.
                    if (mp.Type == centerDisplay)
                    {
                        Center.Text = mp.CurrentValue;
                        Units.Text = mp.Units;
                        MainType.Text = mp.Name;
                    }
                    if (mp.AlarmType != AlarmType.None)
                        active = true;


                }
                if (needsResize)
                {
                    needsResize = false;
                    resize();
                    resize();
                    Refresh();
                }
                // Once no parameter is in alarm, the state goes back to None, even from Cleared,
                // so a new alarm beeps again.
                if (!active)
                    alarm_status = AlarmStatus.None;
            }
            catch { }
        }

        /// <summary>
        /// Only Active moves to Cleared. The background and the five alarm-colorable labels are
        /// always restored.
        /// </summary>
        private void ClearAlarm()
        {
            if (alarm_status == AlarmStatus.Active) 
                alarm_status = AlarmStatus.Cleared;
            BackgroundImage = Properties.Resources.display;
            foreach (Label l in new Label[] { PressureData, TemperatureData, VolumetricData, MassData, TotalData })
                l.ForeColor = Color.Black;
        }
        /// <summary>
        /// This overload matches EventHandler, so the constructor can attach it to child Click
        /// events.
        /// </summary>
        private void ClearAlarm(object sender, EventArgs e)
        {
            ClearAlarm();
        }

    }
}
