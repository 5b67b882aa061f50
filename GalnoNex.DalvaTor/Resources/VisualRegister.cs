/*
 * Shows a 16-bit register as a row of sixteen bit controls beside a numeric text box, and keeps
 * the two in step. A number typed in the box is passed whole to every bit control. A change in any
 * bit rewrites the box with the sum of the values the bits report, which is also what Value
 * returns.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GalnoNex.DalvaTor.Resources
{
  public partial class VisualRegister : UserControl
  {
    VisualBit[] _bits = new VisualBit[16]; // zero based

    int _registerNumber = 1;

    public VisualRegister()
    {
      InitializeComponent();

      this.SetStyle(
          ControlStyles.AllPaintingInWmPaint |
          ControlStyles.DoubleBuffer, true);

      this.SuspendLayout();

      int xOffset = 70, xStep = 37;

      for (int i = 0; i < 16; i++)
      {
        _bits[i] = new VisualBit();

        // Bits are numbered from the left: index 0 is bit 16 and index 15 is bit 1.
        _bits[i].BitNumber = 16 - i;
        _bits[i].Size = new Size(37, 20);
        // For example, index 3 sits at x = 70 + 3 × 37 = 181.
        _bits[i].Location = new Point(xOffset + (i * xStep), 1);
        _bits[i].ValueChanged += new System.EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<int>>(VisualRegister_ValueChanged);

        this.Controls.Add(_bits[i]);
      }

      this.ResumeLayout(false);
      this.PerformLayout();
    }

    void VisualRegister_ValueChanged(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<int> e)
    {
      textBox1.Text = this.Value.ToString();
    }

    public int RegisterNumber
    {
      get { return _registerNumber; }
      set {
            this.RegNumber.Text = "Reg. "+ value;
            _registerNumber = value;
          }
    }

    public int Value
    {
      get
      {
        int value = 0;

        for (int i = 0; i < _bits.Length; i++)
          value += _bits[i].Value;

        return value;
      }
      set
      {
        // Writing the box fires textBox1_TextChanged, which has already pushed the value to the
        // bits before this loop runs.
        textBox1.Text = value.ToString();

        for (int i = 0; i < _bits.Length; i++)
          _bits[i].Value = value;
      }
    }

    private void textBox1_TextChanged(object sender, System.EventArgs e)
    {
      int tVal = 0;
      // An empty box or a lone minus sign is a value still being typed.
      if (this.textBox1.Text == "" || this.textBox1.Text == "-")
        return;
      try
      {
        // Text such as "12a", or a number outside the int range, throws here; the catch then
        // leaves the bits unchanged.
        tVal = System.Convert.ToInt32(this.textBox1.Text);
      }
      catch
      {
        MessageBox.Show("Please enter a valid value.");
        this.textBox1.Focus();
        return;
      }

      for (int i = 0; i < _bits.Length; i++)
        _bits[i].Value = tVal;
    }
  }
}
