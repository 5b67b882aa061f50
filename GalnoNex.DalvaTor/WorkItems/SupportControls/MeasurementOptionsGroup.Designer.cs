namespace GalnoNex.DalvaTor.WorkItems.SupportControls
{
    partial class MeasurementOptionsGroup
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.totalControl = new GalnoNex.DalvaTor.WorkItems.SupportControls.MeasurementOptionsControl();
            this.setpointControl = new GalnoNex.DalvaTor.WorkItems.SupportControls.MeasurementOptionsControl();
            this.volumeControl = new GalnoNex.DalvaTor.WorkItems.SupportControls.MeasurementOptionsControl();
            this.massControl = new GalnoNex.DalvaTor.WorkItems.SupportControls.MeasurementOptionsControl();
            this.temperatureControl = new GalnoNex.DalvaTor.WorkItems.SupportControls.MeasurementOptionsControl();
            this.pressureControl = new GalnoNex.DalvaTor.WorkItems.SupportControls.MeasurementOptionsControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(491, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Units";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(211, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Expression";
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox1.Location = new System.Drawing.Point(3, 170);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(540, 183);
            this.richTextBox1.TabIndex = 8;
            this.richTextBox1.Text = "";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(409, 359);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(134, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "Test Expressions";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // totalControl
            // 
            this.totalControl.Expression = "";
            this.totalControl.Location = new System.Drawing.Point(3, 140);
            this.totalControl.MeasurementType = Cyvira.Devices.MeasurementType.Total;
            this.totalControl.Name = "totalControl";
            this.totalControl.Size = new System.Drawing.Size(541, 24);
            this.totalControl.TabIndex = 5;
            this.totalControl.Units = "";
            // 
            // setpointControl
            // 
            this.setpointControl.Expression = "";
            this.setpointControl.Location = new System.Drawing.Point(3, 116);
            this.setpointControl.MeasurementType = Cyvira.Devices.MeasurementType.SetPoint;
            this.setpointControl.Name = "setpointControl";
            this.setpointControl.Size = new System.Drawing.Size(541, 24);
            this.setpointControl.TabIndex = 4;
            this.setpointControl.Units = "";
            // 
            // volumeControl
            // 
            this.volumeControl.Expression = "";
            this.volumeControl.Location = new System.Drawing.Point(3, 68);
            this.volumeControl.MeasurementType = Cyvira.Devices.MeasurementType.VolumetricFlow;
            this.volumeControl.Name = "volumeControl";
            this.volumeControl.Size = new System.Drawing.Size(541, 24);
            this.volumeControl.TabIndex = 3;
            this.volumeControl.Units = "";
            // 
            // massControl
            // 
            this.massControl.Expression = "";
            this.massControl.Location = new System.Drawing.Point(3, 92);
            this.massControl.MeasurementType = Cyvira.Devices.MeasurementType.MassFlow;
            this.massControl.Name = "massControl";
            this.massControl.Size = new System.Drawing.Size(541, 24);
            this.massControl.TabIndex = 2;
            this.massControl.Units = "";
            // 
            // temperatureControl
            // 
            this.temperatureControl.Expression = "";
            this.temperatureControl.Location = new System.Drawing.Point(3, 44);
            this.temperatureControl.MeasurementType = Cyvira.Devices.MeasurementType.Temperature;
            this.temperatureControl.Name = "temperatureControl";
            this.temperatureControl.Size = new System.Drawing.Size(541, 24);
            this.temperatureControl.TabIndex = 1;
            this.temperatureControl.Units = "";
            // 
            // pressureControl
            // 
            this.pressureControl.Expression = "";
            this.pressureControl.Location = new System.Drawing.Point(3, 20);
            this.pressureControl.MeasurementType = Cyvira.Devices.MeasurementType.Pressure;
            this.pressureControl.Name = "pressureControl";
            this.pressureControl.Size = new System.Drawing.Size(541, 24);
            this.pressureControl.TabIndex = 0;
            this.pressureControl.Units = "";
            // 
            // MeasurementOptionsGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.totalControl);
            this.Controls.Add(this.setpointControl);
            this.Controls.Add(this.volumeControl);
            this.Controls.Add(this.massControl);
            this.Controls.Add(this.temperatureControl);
            this.Controls.Add(this.pressureControl);
            this.Name = "MeasurementOptionsGroup";
            this.Size = new System.Drawing.Size(546, 386);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MeasurementOptionsControl pressureControl;
        private MeasurementOptionsControl temperatureControl;
        private MeasurementOptionsControl volumeControl;
        private MeasurementOptionsControl massControl;
        private MeasurementOptionsControl setpointControl;
        private MeasurementOptionsControl totalControl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button button1;
    }
}
