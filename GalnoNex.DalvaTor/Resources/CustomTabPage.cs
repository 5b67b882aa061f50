/*
 * A user control that edits the low and high alarms and the optional custom expression and units
 * of one MeasurementParameter. BindToParameter copies the parameter's alarms and expression into
 * the inputs and keeps the parameter. Save reads the inputs back into a new MeasurementParameter
 * built from the kept one's type, name, format, units, scale and decimals. Each Enabled check box
 * switches its group's inputs on and off through its CheckedChanged handler. The test button
 * evaluates the expression for a typed value through EvaluationService. BindToParameter must be
 * called before Save, which reads the kept parameter.
 */
using System;
using System.Windows.Forms;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.JScript;

namespace GalnoNex.DalvaTor.Resources
{
    public class CustomTabPage : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button _expressionButton;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RichTextBox _customExpression;
        private System.Windows.Forms.TextBox _customUnits;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox _lowEnabled;
        private OfficePickers.ColorPicker.ComboBoxColorPicker _lowColor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _lowValue;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox _highEnabled;
        private OfficePickers.ColorPicker.ComboBoxColorPicker _highColor;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _highValue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox _customEnabled;
        private System.Windows.Forms.TextBox _expressionValue;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Set by BindToParameter; Save copies its base settings and may call RevertUnits on it.
        /// </summary>
        private MeasurementParameter _internalParam;

        /// <summary>
        /// Starts with all dependent inputs disabled; checking a box in BindToParameter raises
        /// CheckedChanged, which enables the matching inputs.
        /// </summary>
        public CustomTabPage()
        {
            InitializeComponent();

            _lowValue.Enabled = false;
            _lowColor.Enabled = false;
            _highValue.Enabled = false;
            _highColor.Enabled = false;
            _customUnits.Enabled = false;
            _customExpression.Enabled = false;
            _expressionButton.Enabled = false;
            _expressionValue.Enabled = false;
        }

        public void BindToParameter(MeasurementParameter p)
        {
            _internalParam = p;

            // A null alarm leaves its box unchecked and the designer's default colour in place.
            if (p.LowAlarmValue != null)
            {
                _lowEnabled.Checked = true;
                _lowValue.Text = p.LowAlarmValue.value.ToString();
                _lowColor.Color = p.LowAlarmValue.color;
            }
            if (p.HighAlarmValue != null)
            {
                _highEnabled.Checked = true;
                _highValue.Text = p.HighAlarmValue.value.ToString();
                _highColor.Color = p.HighAlarmValue.color;
            }

            // Units and expression are filled in only when the parameter's expression is not the
            // empty string.
            if (p.Expression != string.Empty)
            {
                _customEnabled.Checked = true;
                _customUnits.Text = p.Units;
                _customExpression.Text = p.Expression;
            }
        }

        /// <summary>
        /// A validation error shows a message, focuses the bad field and throws an Exception with
        /// the text "Stop Saving", so the caller receives an exception instead of a parameter.
        /// </summary>
        public MeasurementParameter Save()
        {
            MeasurementParameter p = new MeasurementParameter(_internalParam.Type, _internalParam.Name, _internalParam.Format, _internalParam.Units, _internalParam.Scale, _internalParam.Decimals);
            if (_lowEnabled.Checked)
            {
                p.LowAlarmValue = new Alarm();
                try
                {
                    p.LowAlarmValue.value = System.Convert.ToDouble(_lowValue.Text);
                }
                catch
                {
                    MessageBox.Show("Please enter a valid low alarm value");
                    _lowValue.Focus();
                    throw new Exception("Stop Saving");
                }
                p.LowAlarmValue.color = _lowColor.Color;
            }
            if (_highEnabled.Checked)
            {
                p.HighAlarmValue = new Alarm();
                try
                {
                    p.HighAlarmValue.value = System.Convert.ToDouble(_highValue.Text);
                }
                catch
                {
                    MessageBox.Show("Please enter a valid high alarm value");
                    _highValue.Focus();
                    throw new Exception("Stop Saving");
                }
                p.HighAlarmValue.color = _highColor.Color;
            }
            if (_customEnabled.Checked)
            {
                // An enabled but blank expression sets no expression and keeps the copied units.
                if (_customExpression.Text.Trim().Length > 0)
                {
                    try
                    {
                        //test evaulation
                        string expToEvaluate = _customExpression.Text.Replace("value", "1");
                        // Trial evaluation with every "value" text replaced by 1; p.Expression is
                        // set only when this succeeds.
                        EvaluationService.EvalToString(expToEvaluate);
                        p.Expression = _customExpression.Text;
                    }
                    catch
                    {
                        // Answering No aborts the save; Yes keeps the parameter without an
                        // expression, and the custom units below still apply.
                        if (MessageBox.Show("Unable to evaluate expression for " + ParameterTypeList.GetDescription(p.Type) + ".  Would you like to continue witout it?", "", MessageBoxButtons.YesNo) == DialogResult.No)
                            throw new Exception("Stop Saving");
                    }

                    if (_customUnits.Text.Length > 0)
                        p.Units = _customUnits.Text;
                }
            }
            else
            {
                // With custom modifiers off, the bound parameter itself is reverted to its
                // original units, which are then copied into the result.
                _internalParam.RevertUnits();
                p.Units = _internalParam.Units;
            }
            return p;
        }

        /// <summary>
        /// Value and colour are editable only while the alarm is enabled; the high alarm and custom
        /// handlers follow the same pattern.
        /// </summary>
        private void _lowEnabled_CheckedChanged(object sender, EventArgs e)
        {
            _lowValue.Enabled = _lowEnabled.Checked;
            _lowColor.Enabled = _lowEnabled.Checked;
        }

        private void _highEnabled_CheckedChanged(object sender, EventArgs e)
        {
            _highValue.Enabled = _highEnabled.Checked;
            _highColor.Enabled = _highEnabled.Checked;
        }

        private void _customEnabled_CheckedChanged(object sender, EventArgs e)
        {
            _customUnits.Enabled = _customEnabled.Checked;
            _customExpression.Enabled = _customEnabled.Checked;
            _expressionButton.Enabled = _customEnabled.Checked;
            _expressionValue.Enabled = _customEnabled.Checked;
        }

        private void _expressionButton_Click(object sender, EventArgs e)
        {
            if (_customExpression.Text.Trim().Length > 0)
            {
                double val = 0;
                try
                {
                    val = System.Convert.ToDouble(_expressionValue.Text);
                }
                catch
                {
                    MessageBox.Show("Please enter a valid value to test.");
                    _expressionValue.Focus();
                    return;
                }
                try
                {
                    // The test value is parsed in the current culture but written into the
                    // expression in the invariant culture, so the evaluator sees a dot decimal,
                    // e.g. "2,5" typed under a comma-decimal culture becomes 2.5.
                    string expToEvaluate = _customExpression.Text.Replace("value", val.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    MessageBox.Show(EvaluationService.EvalToString(expToEvaluate) + " " + _customUnits.Text);
                }
                catch (JScriptException jse)
                {
                    MessageBox.Show("Unable to evaluate expression: \r" + jse.Message + "\r\nLine: " + jse.Line + "\r\nColumn: " + jse.Column);
                }
                catch (Exception exc)
                {
                    // Any other exception is reported through its inner exception, cast to
                    // JScriptException.
                    JScriptException jse = (JScriptException)exc.InnerException;
                    MessageBox.Show("Unable to evaluate expression: \r" + jse.Message + "\r\nLine: " + jse.Line + "\r\nColumn: " + jse.Column);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: low and high alarm groups side by side on top with blue and red default
        /// colours, and below them the custom modifiers group with units, expression, and a test
        /// value that defaults to 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this._expressionValue = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._customEnabled = new System.Windows.Forms.CheckBox();
            this._expressionButton = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this._customExpression = new System.Windows.Forms.RichTextBox();
            this._customUnits = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._lowEnabled = new System.Windows.Forms.CheckBox();
            this._lowColor = new OfficePickers.ColorPicker.ComboBoxColorPicker();
            this.label3 = new System.Windows.Forms.Label();
            this._lowValue = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._highEnabled = new System.Windows.Forms.CheckBox();
            this._highColor = new OfficePickers.ColorPicker.ComboBoxColorPicker();
            this.label4 = new System.Windows.Forms.Label();
            this._highValue = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this._expressionValue);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this._customEnabled);
            this.groupBox4.Controls.Add(this._expressionButton);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this._customExpression);
            this.groupBox4.Controls.Add(this._customUnits);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Location = new System.Drawing.Point(3, 120);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(438, 288);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Custom Modifiers";
            // 
            // _expressionValue
            // 
            this._expressionValue.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._expressionValue.Location = new System.Drawing.Point(261, 261);
            this._expressionValue.Name = "_expressionValue";
            this._expressionValue.Size = new System.Drawing.Size(41, 20);
            this._expressionValue.TabIndex = 13;
            this._expressionValue.Text = "1";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(225, 264);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Value:";
            // 
            // _customEnabled
            // 
            this._customEnabled.AutoSize = true;
            this._customEnabled.Location = new System.Drawing.Point(37, 19);
            this._customEnabled.Name = "_customEnabled";
            this._customEnabled.Size = new System.Drawing.Size(65, 17);
            this._customEnabled.TabIndex = 11;
            this._customEnabled.Text = "Enabled";
            this._customEnabled.UseVisualStyleBackColor = true;
            this._customEnabled.CheckedChanged += new System.EventHandler(this._customEnabled_CheckedChanged);
            // 
            // _expressionButton
            // 
            this._expressionButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._expressionButton.Location = new System.Drawing.Point(321, 259);
            this._expressionButton.Name = "_expressionButton";
            this._expressionButton.Size = new System.Drawing.Size(111, 23);
            this._expressionButton.TabIndex = 10;
            this._expressionButton.Text = "Test Expression";
            this._expressionButton.UseVisualStyleBackColor = true;
            this._expressionButton.Click += new System.EventHandler(this._expressionButton_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 77);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(99, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Custom Expression:";
            // 
            // _customExpression
            // 
            this._customExpression.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._customExpression.Location = new System.Drawing.Point(107, 74);
            this._customExpression.Name = "_customExpression";
            this._customExpression.Size = new System.Drawing.Size(325, 179);
            this._customExpression.TabIndex = 8;
            this._customExpression.Text = "";
            // 
            // _customUnits
            // 
            this._customUnits.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._customUnits.Location = new System.Drawing.Point(107, 45);
            this._customUnits.Name = "_customUnits";
            this._customUnits.Size = new System.Drawing.Size(325, 20);
            this._customUnits.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(34, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Custom Units:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this._lowEnabled);
            this.groupBox3.Controls.Add(this._lowColor);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this._lowValue);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(147, 111);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Low Alarm";
            // 
            // _lowEnabled
            // 
            this._lowEnabled.AutoSize = true;
            this._lowEnabled.Location = new System.Drawing.Point(17, 19);
            this._lowEnabled.Name = "_lowEnabled";
            this._lowEnabled.Size = new System.Drawing.Size(65, 17);
            this._lowEnabled.TabIndex = 8;
            this._lowEnabled.Text = "Enabled";
            this._lowEnabled.UseVisualStyleBackColor = true;
            this._lowEnabled.CheckedChanged += new System.EventHandler(this._lowEnabled_CheckedChanged);
            // 
            // _lowColor
            // 
            this._lowColor.Color = System.Drawing.Color.Blue;
            this._lowColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._lowColor.DropDownHeight = 1;
            this._lowColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._lowColor.DropDownWidth = 1;
            this._lowColor.FormattingEnabled = true;
            this._lowColor.IntegralHeight = false;
            this._lowColor.ItemHeight = 16;
            this._lowColor.Items.AddRange(new object[] {
            "Color",
            "Color",
            "Color",
            "Color",
            "Color",
            "Color"});
            this._lowColor.Location = new System.Drawing.Point(72, 65);
            this._lowColor.Name = "_lowColor";
            this._lowColor.Size = new System.Drawing.Size(52, 22);
            this._lowColor.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(38, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Color:";
            // 
            // _lowValue
            // 
            this._lowValue.Location = new System.Drawing.Point(72, 39);
            this._lowValue.Name = "_lowValue";
            this._lowValue.Size = new System.Drawing.Size(54, 20);
            this._lowValue.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Value:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._highEnabled);
            this.groupBox2.Controls.Add(this._highColor);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this._highValue);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(156, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(147, 111);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "High Alarm";
            // 
            // _highEnabled
            // 
            this._highEnabled.AutoSize = true;
            this._highEnabled.Location = new System.Drawing.Point(17, 19);
            this._highEnabled.Name = "_highEnabled";
            this._highEnabled.Size = new System.Drawing.Size(65, 17);
            this._highEnabled.TabIndex = 8;
            this._highEnabled.Text = "Enabled";
            this._highEnabled.UseVisualStyleBackColor = true;
            this._highEnabled.CheckedChanged += new System.EventHandler(this._highEnabled_CheckedChanged);
            // 
            // _highColor
            // 
            this._highColor.Color = System.Drawing.Color.Red;
            this._highColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._highColor.DropDownHeight = 1;
            this._highColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._highColor.DropDownWidth = 1;
            this._highColor.FormattingEnabled = true;
            this._highColor.IntegralHeight = false;
            this._highColor.ItemHeight = 16;
            this._highColor.Items.AddRange(new object[] {
            "Color",
            "Color",
            "Color",
            "Color",
            "Color"});
            this._highColor.Location = new System.Drawing.Point(72, 65);
            this._highColor.Name = "_highColor";
            this._highColor.Size = new System.Drawing.Size(52, 22);
            this._highColor.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(38, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Color:";
            // 
            // _highValue
            // 
            this._highValue.Location = new System.Drawing.Point(72, 39);
            this._highValue.Name = "_highValue";
            this._highValue.Size = new System.Drawing.Size(54, 20);
            this._highValue.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Value:";
            // 
            // CustomTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Name = "CustomTabPage";
            this.Size = new System.Drawing.Size(444, 411);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
