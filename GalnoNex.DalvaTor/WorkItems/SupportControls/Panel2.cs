/*
 * Passes live data frames and the offline state on to an embedded Display2, and lets six image
 * buttons change it. Five buttons choose which measurement it centers, and the sixth calls its
 * tare-or-total action. The display's own tare request comes back out through this control's
 * event, so the host only needs to subscribe here.
 */
using System;
using System.Windows.Forms;
using Cyvira.Devices;

namespace GalnoNex.DalvaTor.WorkItems.SupportControls
{
    public partial class Panel2 : UserControl
    {
        public Panel2()
        {
            InitializeComponent();
            PressureButton.Click += PressureButton_Click;
            TempButton.Click += TempButton_Click;
            SetPointButton.Click += SetPointButton_Click;
            VolumeButton.Click += VolumeButton_Click;
            MassButton.Click += MassButton_Click;
            TotalButton.Click += TotalButton_Click;
            // The lambda reads the event field when the display fires, so handlers added after
            // construction still run; the display's sender is passed on unchanged, and with no
            // handlers the request is dropped.
            display21.OnTareRequested += (o, ex) => OnTareRequested?.Invoke(o, ex);
        }

        public event EventHandler<EventArgs> OnTareRequested;

        /// <summary>
        /// Takes a DataFrame, so it overloads the inherited parameterless Update rather than
        /// replacing it.
        /// </summary>
        public void Update(DataFrame frame)
        {
            display21.Update(frame);
        }

        public void Offline()
        {
            display21.Offline();
        }

        /// <summary>
        /// The five selection handlers only set CenterDisplay and pass no frame.
        /// </summary>
        private void PressureButton_Click(object sender, EventArgs e)
        {
            display21.CenterDisplay = MeasurementType.Pressure;
        }

        private void TempButton_Click(object sender, EventArgs e)
        {
            display21.CenterDisplay = MeasurementType.Temperature;
        }

        private void SetPointButton_Click(object sender, EventArgs e)
        {
            display21.CenterDisplay = MeasurementType.SetPoint;
        }

        private void VolumeButton_Click(object sender, EventArgs e)
        {
            display21.CenterDisplay = MeasurementType.VolumetricFlow;
        }

        private void MassButton_Click(object sender, EventArgs e)
        {
            display21.CenterDisplay = MeasurementType.MassFlow;
        }

        private void TotalButton_Click(object sender, EventArgs e)
        {
            display21.TareOrTotal();
        }
    }
}
