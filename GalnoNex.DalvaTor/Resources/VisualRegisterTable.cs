/*
 * Shows register number and value pairs as a vertical stack of VisualRegister rows inside a panel
 * that fills the control. Rows follow the dictionary's enumeration order. Double buffering with
 * all painting in WM_PAINT limits flicker while the rows repaint.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoNex.DalvaTor.Resources
{
    public class VisualRegisterTable : UserControl
    {
        private CustomPanel panel1;

        private VisualRegister[] reg;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new GalnoNex.DalvaTor.CustomPanel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(641, 601);
            this.panel1.TabIndex = 0;
            // 
            // VisualRegisterTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "VisualRegisterTable";
            this.Size = new System.Drawing.Size(641, 601);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private IContainer components = null;

        public VisualRegisterTable()
        {
            InitializeComponent();

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

        }

        public void LoadRegisters(Dictionary<int, int> registers)
        {
            // The array is sized from the dictionary count, so an empty dictionary adds no rows.
            reg = new VisualRegister[registers.Count];

            int yoffset = 3;
            int yscale = 21;
            int index = 0;

            foreach (KeyValuePair<int,int> kvp in registers)
            {
                reg[index] = new VisualRegister();
                reg[index].RegisterNumber = kvp.Key;
                reg[index].Value = kvp.Value;
                reg[index].Size = new System.Drawing.Size(743, 23);
                // Rows start 3 pixels down and sit 21 pixels apart, so index 2 lands at y = 3 + 2
                // * 21 = 45. Each row is 23 tall, so it overlaps the next row by 2 pixels.
                reg[index].Location = new System.Drawing.Point(3, yoffset + index * yscale);

                panel1.Controls.Add(reg[index]);
                index++;
            }
        }
    }
}
