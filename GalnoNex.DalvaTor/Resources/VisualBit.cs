/*
 * A clickable tile for one bit: clicking flips its state between On and Off, turns the background
 * green or crimson, shows the bit's weight, and raises ValueChanged with that weight. The weight
 * comes from BitNumber as 2 to the power BitNumber - 1, so bit 1 weighs 1 and bit 4 weighs 8.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Utility;


namespace GalnoNex.DalvaTor.Resources
{
    public partial class VisualBit : UserControl
    {
        private int _bitNumber = 0;
        private BitState _state = BitState.Off;

        public VisualBit()
        {
            InitializeComponent();
            SetStyle(
                ControlStyles.DoubleBuffer |
                ControlStyles.AllPaintingInWmPaint, true);
            // The child labels cover the control (label1 is docked to fill it), so their clicks
            // are routed to the same toggle handler.
            Click += new System.EventHandler(VisualBit_Click);
            bitNumberText.Click += new System.EventHandler(VisualBit_Click);
            label1.Click += new System.EventHandler(VisualBit_Click);
        }
        private void VisualBit_Click(object sender, System.EventArgs e)
        {
            // Toggles first, so the event below reports the new Value; setting Value in code
            // raises no event.
            if (State == BitState.Off)
                State = BitState.On;
            else
                State = BitState.Off;
            if (ValueChanged != null)
                ValueChanged(this, new DataEventArgs<int>(Value));
        }

        /// <summary>
        /// Occurs when the value of the control changes.
        /// </summary>
        public event EventHandler<DataEventArgs<int>> ValueChanged;

        public int BitNumber
        {
            get { return _bitNumber; }
            set
            {
                _bitNumber = value;
                // Only the small number label changes here; label1 keeps the old weight until
                // State is set again, so set BitNumber before State or Value.
                bitNumberText.Text = _bitNumber.ToString();
            }
        }

        public BitState State
        {
            get { return _state; }
            set
            {
                if (value == BitState.On)
                    this.BackColor = System.Drawing.Color.LimeGreen;
                else
                    this.BackColor = System.Drawing.Color.Crimson;
                // Shows the state's integer value times the bit weight, e.g. BitNumber 3 gives 2^2
                // = 4.
                label1.Text = ((int)value * Math.Pow(2, (_bitNumber -1))).ToString();
                _state = value;
            }
        }

        public int Value
        {
            get { return (int)((int)_state * Math.Pow(2, (_bitNumber - 1))); }
            set {
                // BitNumber 3 gives mask 4, so value 5 (binary 101) turns the bit On and value 3
                // turns it Off. With BitNumber 0, Math.Pow gives 0.5, the cast makes the mask 0,
                // and every value tests as On.
                int mask = (int)Math.Pow(2, (_bitNumber - 1));
                if ((value & mask) == mask)
                    State = BitState.On;
                else
                    State = BitState.Off;
            }
        }
    }
}
