namespace GalnoNex.DalvaTor.Resources
{
    partial class VisualRegister
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      this.RegNumber = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // RegNumber
      // 
      this.RegNumber.AutoSize = true;
      this.RegNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.RegNumber.Location = new System.Drawing.Point(3, 5);
      this.RegNumber.Name = "RegNumber";
      this.RegNumber.Size = new System.Drawing.Size(65, 13);
      this.RegNumber.TabIndex = 2;
      this.RegNumber.Text = "Register 1";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(667, 2);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(70, 20);
      this.textBox1.TabIndex = 18;
      this.textBox1.Text = "0";
      this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // VisualRegister
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.RegNumber);
      this.Name = "VisualRegister";
      this.Size = new System.Drawing.Size(743, 23);
      this.ResumeLayout(false);
      this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label RegNumber;
        private System.Windows.Forms.TextBox textBox1;
    }
}
