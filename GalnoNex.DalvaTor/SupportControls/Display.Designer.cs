namespace GalnoNex.DalvaTor.SupportControls
{
    partial class Display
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Display));
            this.Center = new System.Windows.Forms.Label();
            this.Units = new System.Windows.Forms.Label();
            this.Gas = new System.Windows.Forms.Label();
            this.MassData = new System.Windows.Forms.Label();
            this.MainType = new System.Windows.Forms.Label();
            this.VolumetricData = new System.Windows.Forms.Label();
            this.TotalData = new System.Windows.Forms.Label();
            this.SetPointData = new System.Windows.Forms.Label();
            this.TemperatureData = new System.Windows.Forms.Label();
            this.PressureData = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Center
            // 
            this.Center.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Center.BackColor = System.Drawing.Color.Transparent;
            this.Center.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Center.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Center.Location = new System.Drawing.Point(5, 36);
            this.Center.Name = "Center";
            this.Center.Size = new System.Drawing.Size(140, 35);
            this.Center.TabIndex = 58;
            this.Center.Text = "+00.0000";
            this.Center.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Units
            // 
            this.Units.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.Units.BackColor = System.Drawing.Color.Transparent;
            this.Units.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Units.Location = new System.Drawing.Point(137, 45);
            this.Units.Name = "Units";
            this.Units.Size = new System.Drawing.Size(80, 13);
            this.Units.TabIndex = 56;
            this.Units.Text = "Units";
            this.Units.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Gas
            // 
            this.Gas.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.Gas.BackColor = System.Drawing.Color.Transparent;
            this.Gas.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Gas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Gas.Location = new System.Drawing.Point(133, 58);
            this.Gas.Name = "Gas";
            this.Gas.Size = new System.Drawing.Size(84, 13);
            this.Gas.TabIndex = 57;
            this.Gas.Text = "Gas";
            this.Gas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MassData
            // 
            this.MassData.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.MassData.BackColor = System.Drawing.Color.Transparent;
            this.MassData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MassData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MassData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MassData.Location = new System.Drawing.Point(78, 77);
            this.MassData.Name = "MassData";
            this.MassData.Size = new System.Drawing.Size(67, 26);
            this.MassData.TabIndex = 53;
            this.MassData.Text = "+0.0000\nMass";
            this.MassData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MassData.Click += new System.EventHandler(this.label_Click);
            // 
            // MainType
            // 
            this.MainType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.MainType.BackColor = System.Drawing.Color.Transparent;
            this.MainType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MainType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MainType.Location = new System.Drawing.Point(137, 32);
            this.MainType.Name = "MainType";
            this.MainType.Size = new System.Drawing.Size(80, 13);
            this.MainType.TabIndex = 55;
            this.MainType.Text = "Type";
            this.MainType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // VolumetricData
            // 
            this.VolumetricData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.VolumetricData.BackColor = System.Drawing.Color.Transparent;
            this.VolumetricData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.VolumetricData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.VolumetricData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VolumetricData.Location = new System.Drawing.Point(3, 75);
            this.VolumetricData.Name = "VolumetricData";
            this.VolumetricData.Size = new System.Drawing.Size(62, 26);
            this.VolumetricData.TabIndex = 52;
            this.VolumetricData.Text = "+00.0000\nVolume";
            this.VolumetricData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.VolumetricData.Click += new System.EventHandler(this.label_Click);
            // 
            // TotalData
            // 
            this.TotalData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TotalData.BackColor = System.Drawing.Color.Transparent;
            this.TotalData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TotalData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TotalData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TotalData.Location = new System.Drawing.Point(149, 75);
            this.TotalData.Name = "TotalData";
            this.TotalData.Size = new System.Drawing.Size(68, 26);
            this.TotalData.TabIndex = 54;
            this.TotalData.Text = "+0.0000\nTotal";
            this.TotalData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.TotalData.Click += new System.EventHandler(this.label_Click);
            // 
            // SetPointData
            // 
            this.SetPointData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetPointData.BackColor = System.Drawing.Color.Transparent;
            this.SetPointData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SetPointData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SetPointData.Location = new System.Drawing.Point(146, 6);
            this.SetPointData.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.SetPointData.Name = "SetPointData";
            this.SetPointData.Size = new System.Drawing.Size(71, 26);
            this.SetPointData.TabIndex = 51;
            this.SetPointData.Text = "Set Pt.\n0.0000";
            this.SetPointData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SetPointData.Click += new System.EventHandler(this.label_Click);
            // 
            // TemperatureData
            // 
            this.TemperatureData.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TemperatureData.BackColor = System.Drawing.Color.Transparent;
            this.TemperatureData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TemperatureData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TemperatureData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TemperatureData.Location = new System.Drawing.Point(75, 6);
            this.TemperatureData.Name = "TemperatureData";
            this.TemperatureData.Size = new System.Drawing.Size(65, 26);
            this.TemperatureData.TabIndex = 50;
            this.TemperatureData.Text = "°C\n+00.0000";
            this.TemperatureData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.TemperatureData.Click += new System.EventHandler(this.label_Click);
            // 
            // PressureData
            // 
            this.PressureData.BackColor = System.Drawing.Color.Transparent;
            this.PressureData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PressureData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PressureData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PressureData.Location = new System.Drawing.Point(3, 6);
            this.PressureData.Name = "PressureData";
            this.PressureData.Size = new System.Drawing.Size(62, 26);
            this.PressureData.TabIndex = 49;
            this.PressureData.Text = "PSIA\n+00.0000";
            this.PressureData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PressureData.Click += new System.EventHandler(this.label_Click);
            // 
            // Display
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.Center);
            this.Controls.Add(this.Units);
            this.Controls.Add(this.Gas);
            this.Controls.Add(this.MassData);
            this.Controls.Add(this.MainType);
            this.Controls.Add(this.VolumetricData);
            this.Controls.Add(this.TotalData);
            this.Controls.Add(this.SetPointData);
            this.Controls.Add(this.TemperatureData);
            this.Controls.Add(this.PressureData);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Display";
            this.Size = new System.Drawing.Size(220, 108);
            this.ResumeLayout(false);

        }

        #endregion




        private System.Windows.Forms.Label Center;
        private System.Windows.Forms.Label Units;
        private System.Windows.Forms.Label Gas;
        private System.Windows.Forms.Label MassData;
        private System.Windows.Forms.Label MainType;
        private System.Windows.Forms.Label VolumetricData;
        private System.Windows.Forms.Label TotalData;
        private System.Windows.Forms.Label SetPointData;
        private System.Windows.Forms.Label TemperatureData;
        private System.Windows.Forms.Label PressureData;

    }
}
