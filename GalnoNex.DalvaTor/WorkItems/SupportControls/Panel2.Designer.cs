namespace GalnoNex.DalvaTor.WorkItems.SupportControls
{
    partial class Panel2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel2));
            this.TotalButton = new System.Windows.Forms.Button();
            this.MassButton = new System.Windows.Forms.Button();
            this.VolumeButton = new System.Windows.Forms.Button();
            this.SetPointButton = new System.Windows.Forms.Button();
            this.TempButton = new System.Windows.Forms.Button();
            this.PressureButton = new System.Windows.Forms.Button();
            this.display21 = new GalnoNex.DalvaTor.WorkItems.SupportControls.Display2();
            this.SuspendLayout();
            // 
            // TotalButton
            // 
            this.TotalButton.BackColor = System.Drawing.Color.Transparent;
            this.TotalButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TotalButton.BackgroundImage")));
            this.TotalButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.TotalButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TotalButton.FlatAppearance.BorderSize = 0;
            this.TotalButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.TotalButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.TotalButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TotalButton.Location = new System.Drawing.Point(216, 285);
            this.TotalButton.Name = "TotalButton";
            this.TotalButton.Size = new System.Drawing.Size(54, 32);
            this.TotalButton.TabIndex = 57;
            this.TotalButton.UseVisualStyleBackColor = false;
            // 
            // MassButton
            // 
            this.MassButton.BackColor = System.Drawing.Color.Transparent;
            this.MassButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MassButton.BackgroundImage")));
            this.MassButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.MassButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MassButton.FlatAppearance.BorderSize = 0;
            this.MassButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.MassButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.MassButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MassButton.Location = new System.Drawing.Point(118, 285);
            this.MassButton.Name = "MassButton";
            this.MassButton.Size = new System.Drawing.Size(54, 32);
            this.MassButton.TabIndex = 56;
            this.MassButton.UseVisualStyleBackColor = false;
            // 
            // VolumeButton
            // 
            this.VolumeButton.BackColor = System.Drawing.Color.Transparent;
            this.VolumeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("VolumeButton.BackgroundImage")));
            this.VolumeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.VolumeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.VolumeButton.FlatAppearance.BorderSize = 0;
            this.VolumeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.VolumeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.VolumeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.VolumeButton.Location = new System.Drawing.Point(20, 285);
            this.VolumeButton.Name = "VolumeButton";
            this.VolumeButton.Size = new System.Drawing.Size(54, 32);
            this.VolumeButton.TabIndex = 55;
            this.VolumeButton.UseVisualStyleBackColor = false;
            // 
            // SetPointButton
            // 
            this.SetPointButton.BackColor = System.Drawing.Color.Transparent;
            this.SetPointButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SetPointButton.BackgroundImage")));
            this.SetPointButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SetPointButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SetPointButton.FlatAppearance.BorderSize = 0;
            this.SetPointButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.SetPointButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.SetPointButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SetPointButton.Location = new System.Drawing.Point(216, 3);
            this.SetPointButton.Name = "SetPointButton";
            this.SetPointButton.Size = new System.Drawing.Size(54, 32);
            this.SetPointButton.TabIndex = 54;
            this.SetPointButton.UseVisualStyleBackColor = false;
            // 
            // TempButton
            // 
            this.TempButton.BackColor = System.Drawing.Color.Transparent;
            this.TempButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TempButton.BackgroundImage")));
            this.TempButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.TempButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TempButton.FlatAppearance.BorderSize = 0;
            this.TempButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.TempButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.TempButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TempButton.Location = new System.Drawing.Point(118, 3);
            this.TempButton.Name = "TempButton";
            this.TempButton.Size = new System.Drawing.Size(54, 32);
            this.TempButton.TabIndex = 53;
            this.TempButton.UseVisualStyleBackColor = false;
            // 
            // PressureButton
            // 
            this.PressureButton.BackColor = System.Drawing.Color.Transparent;
            this.PressureButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PressureButton.BackgroundImage")));
            this.PressureButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PressureButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PressureButton.FlatAppearance.BorderSize = 0;
            this.PressureButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.PressureButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.PressureButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PressureButton.Location = new System.Drawing.Point(20, 3);
            this.PressureButton.Name = "PressureButton";
            this.PressureButton.Size = new System.Drawing.Size(54, 32);
            this.PressureButton.TabIndex = 52;
            this.PressureButton.UseVisualStyleBackColor = false;
            // 
            // display21
            // 
            this.display21.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.display21.Location = new System.Drawing.Point(20, 41);
            this.display21.Name = "display21";
            this.display21.Size = new System.Drawing.Size(250, 238);
            this.display21.TabIndex = 58;
            // 
            // Panel2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.display21);
            this.Controls.Add(this.TotalButton);
            this.Controls.Add(this.MassButton);
            this.Controls.Add(this.VolumeButton);
            this.Controls.Add(this.SetPointButton);
            this.Controls.Add(this.TempButton);
            this.Controls.Add(this.PressureButton);
            this.Name = "Panel2";
            this.Size = new System.Drawing.Size(289, 328);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button TotalButton;
        private System.Windows.Forms.Button MassButton;
        private System.Windows.Forms.Button VolumeButton;
        private System.Windows.Forms.Button SetPointButton;
        private System.Windows.Forms.Button TempButton;
        private System.Windows.Forms.Button PressureButton;
        private Display2 display21;
    }
}
