/*
 * Builds a WinForms smart part where the user defines or edits a data log: its output (text or CSV
 * file, Access file, or MySQL/MSSQL server), its data sources (a device plus chosen parameters),
 * file splitting, and how logging starts and stops. The presenter is injected through the
 * Presenter setter before OnLoad runs. OnLoad fills the device list, sets the default enabled
 * state of panels and, when the presenter returns a log being edited, fills the controls through
 * LoadLog. Change handlers keep panels enabled to match the current radio and combo choices. The
 * Save button validates the fields, builds a TextDataLog, HybridDataLog or DatabaseDataLog,
 * attaches start/stop settings and the list view rows, and passes the result to the presenter's
 * SaveLog. Each list view row holds the device in its Tag and the ParameterTypeList in its second
 * subitem's Tag, a layout shared by the add, load and save paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using GalnoNex.Infrastructure.Interface.Measurement;
using System.Data.Odbc;
using System.IO;

namespace GalnoNex.DataLoggingModule
{
    /// <summary>
    /// Smart part view that turns tab-page input into an IDataLog for NewDataLogViewPresenter, and
    /// fills the same controls back from an existing log.
    /// </summary>
    [SmartPart]
    public class NewDataLogView : UserControl, INewDataLogView, ISmartPartInfoProvider
    {
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private RadioButton radioButton4;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private GroupBox groupBox1;
        private Button button1;
        private Label label3;
        private ComboBox deviceCombo;
        private Label label2;
        private CheckBox DataTime;
        private CheckBox DataDate;
        private CheckBox DataGas;
        private CheckBox DataTotalizer;
        private CheckBox DataSetPoint;
        private CheckBox DataMass;
        private CheckBox DataVolumetric;
        private CheckBox DataTemperature;
        private CheckBox DataPressure;
        private Label label4;
        private TextBox textBox1;
        private Label label1;
        private TabPage tabPage4;
        private ComboBox FileTypeCombo;
        private Label label6;
        private GroupBox DatabaseGroup;
        private Button BrowseButton;
        private TextBox PathText;
        private Label label7;
        private TextBox EOLText;
        private RadioButton radioButton8;
        private RadioButton radioButton7;
        private RadioButton radioButton6;
        private RadioButton radioButton5;
        private Label label9;
        private TextBox DelimiterText;
        private Label label8;
        private GroupBox FileGroup;
        private TextBox DatabaseHost;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private TextBox DatabaseTable;
        private TextBox DatabaseDatabase;
        private TextBox DatabasePassword;
        private TextBox DatabaseUsername;
        private TextBox DatabasePort;
        private Panel EndofLinePanel;
        private Panel DelimiterPanel;
        private Panel FileNamePanel;
        private TextBox FileNameText;
        private Label label16;
        private Button button2;
        private Panel SplitSizePanel;
        private Panel SplitSchedulePanel;
        private ComboBox ScheduleCombo;
        private CheckedListBox TimeList;
        private Panel SplitTimePanel;
        private Label label5;
        private TextBox textBox2;
        private ComboBox comboBox1;
        private RadioButton StartManual;
        private RadioButton StartAlarm;
        private RadioButton StartGalnoNex;
        private Panel StopAlarmPanel;
        private TextBox textBox5;
        private Label label17;
        private Label label18;
        private RadioButton StartSchedule;
        private Button button3;
        private TextBox LogName;
        private Label label19;
        private Label label21;
        private Label label20;
        private DateTimePicker stopDate;
        private DateTimePicker stopTime;
        private RadioButton runOnce;
        private Panel StartSchedPanel;
        private Label label22;
        private DateTimePicker startTime;
        private DateTimePicker startDate;
        private RadioButton runMonthly;
        private RadioButton runWeekly;
        private RadioButton runDaily;
        private CheckBox LogLate;
        private Button button4;
        /// <summary>
        /// Assigned only through the Presenter setter; OnLoad, GetSmartPartInfo, the Save handler
        /// and Dispose all call it, so it must be set before the control loads.
        /// </summary>
        private NewDataLogViewPresenter _presenter = null;
        /// <summary>
        /// Stays null unless designer components are added, and Dispose checks it before disposing.
        /// </summary>
        private IContainer components = null;
        private CheckBox seriesCheckbox;

        public NewDataLogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: devices are loaded and the presenter notified first, then default enabled
        /// states are set, and LoadLog runs last so a loaded log's values and the change events it
        /// raises override those defaults.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Devices are added as objects, so the combo shows each device's ToString and
            // SelectedItem can later be cast back to IDevice.
            List<IDevice> devices = _presenter.GetDeviceList();
            foreach (IDevice device in devices)
            {
                deviceCombo.Items.Add(device);
            }

            _presenter.OnViewReady();
            base.OnLoad(e);

            // These defaults match the text-file layout that FileTypeCombo_SelectedIndexChanged
            // applies for index 0, with every split, alarm and schedule panel disabled until its
            // radio button is chosen.
            DatabaseGroup.Enabled = false;
            FileGroup.Enabled = true;
            EndofLinePanel.Enabled = true;
            DelimiterPanel.Enabled = true;
            FileNamePanel.Enabled = true;
            SplitSizePanel.Enabled = false;
            SplitTimePanel.Enabled = false;
            SplitSchedulePanel.Enabled = false;
            TimeList.Enabled = false;
            EOLText.Enabled = false;
            StopAlarmPanel.Enabled = false;
            StartSchedPanel.Enabled = false;

            // The handler is attached in code instead of the designer so TimeList_ItemCheck can
            // detach and reattach this same delegate while it unchecks other items.
            TimeList.ItemCheck += new ItemCheckEventHandler(TimeList_ItemCheck);
            TimeList.CheckOnClick = true;

            // Prefills the folder last saved by the Save handler; LoadLog overwrites it for
            // file-based logs.
            PathText.Text = GalnoNex.DataLoggingModule.Properties.Settings.Default.LogPath;

            // A null result means a new log is being created, so the controls keep their designer
            // defaults.
            IDataLog l = _presenter.GetEditingLog();
            if (l != null) LoadLog(l);
        }

        #region ISmartPartInfoProvider Members

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return _presenter.GetSmartPartInfo(smartPartInfoType);
        }
        #endregion

        /// <summary>
        /// Indices follow FileTypeCombo's items: 0 txt, 1 csv, 2 accdb, 3 mdb, 4 MySQL, 5 MSSQL.
        /// Controls[2] is tabPage2 (File Splitting), because tabControl1 adds tabPage4, tabPage1,
        /// tabPage2 and tabPage3 in that order, so splitting is available only for text and CSV
        /// output.
        /// </summary>
        private void FileTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FileTypeCombo.SelectedIndex == 0)
            {
                DatabaseGroup.Enabled = false;
                FileGroup.Enabled = true;
                EndofLinePanel.Enabled = true;
                DelimiterPanel.Enabled = true;
                FileNamePanel.Enabled = true;
                tabControl1.Controls[2].Enabled = true;
            }
            else if (FileTypeCombo.SelectedIndex == 1)
            {
                DatabaseGroup.Enabled = false;
                FileNamePanel.Enabled = true;
                FileGroup.Enabled = true;
                // CSV keeps the file name panel but disables the end-of-line and delimiter panels.
                EndofLinePanel.Enabled = false;
                DelimiterPanel.Enabled = false;
                tabControl1.Controls[2].Enabled = true;
            }
            else if (FileTypeCombo.SelectedIndex == 2)
            {
                DatabaseGroup.Enabled = false;
                FileGroup.Enabled = true;
                FileNamePanel.Enabled = true;
                EndofLinePanel.Enabled = false;
                DelimiterPanel.Enabled = false;
                tabControl1.Controls[2].Enabled = false;
            }
            else if (FileTypeCombo.SelectedIndex == 3)
            {
                DatabaseGroup.Enabled = false;
                FileGroup.Enabled = true;
                FileNamePanel.Enabled = true;
                EndofLinePanel.Enabled = false;
                DelimiterPanel.Enabled = false;
                tabControl1.Controls[2].Enabled = false;
            }
            else if (FileTypeCombo.SelectedIndex == 4)
            {
                // Server databases use the connection fields instead of the file group; the port
                // box is editable only for MySQL.
                DatabaseGroup.Enabled = true;
                DatabasePort.Enabled = true;
                FileGroup.Enabled = false;
                FileNamePanel.Enabled = false;
                tabControl1.Controls[2].Enabled = false;
            }
            else if (FileTypeCombo.SelectedIndex == 5)
            {
                DatabaseGroup.Enabled = true;
                // For MSSQL the port box is disabled, though its text is still passed to
                // String.Format when a connection string is built.
                DatabasePort.Enabled = false;
                FileGroup.Enabled = false;
                FileNamePanel.Enabled = false;
                tabControl1.Controls[2].Enabled = false;
            }

        }
        private void PathText_TextChanged(object sender, EventArgs e)
        {
            // Warns on every keystroke that adds an invalid character but does not block input;
            // the Save handler repeats the check and refuses to continue.
            if (PathText.Text.IndexOfAny(Path.GetInvalidPathChars()) != -1)
            {
                MessageBox.Show("The path contains invalid characters.");
            }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowser browser = new FolderBrowser();

            // The path box changes only when the dialog returns OK, and that change raises
            // PathText_TextChanged.
            if (browser.ShowDialog() == DialogResult.OK) PathText.Text = browser.DirectoryPath;
        }

        private void FileNameText_TextChanged(object sender, EventArgs e)
        {
            if (FileNameText.Text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                MessageBox.Show("The file name contains invalid characters.");
            }
        }

        /// <summary>
        /// Tests the connection by opening and immediately closing it; any exception, whether from
        /// a bad format string or a failed open, is shown in a message box instead of being thrown.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            OdbcConnection conn = new OdbcConnection();
            string connstring = "";
            if (FileTypeCombo.SelectedIndex == 4)
            {
                connstring = Properties.Settings.Default.ConnectionStringMySQL;
            }
            else if (FileTypeCombo.SelectedIndex == 5)
            {
                connstring = Properties.Settings.Default.ConnectionStringSql;
            }
            // Arguments fill placeholders {0} host, {1} port, {2} username, {3} password and {4}
            // database in the connection string template held in settings.
            conn.ConnectionString = String.Format(connstring,
                DatabaseHost.Text, DatabasePort.Text, DatabaseUsername.Text, DatabasePassword.Text, DatabaseDatabase.Text);

            try
            {
                conn.Open();
                conn.Close();
                MessageBox.Show("Connection is good.");
            }
            catch (Exception e1)
            {
                MessageBox.Show("Unable to connect using " + conn.ConnectionString + "\r\nError:" + e1.ToString());
            }

        }

        /// <summary>
        /// Only the Other choice (radioButton8) enables the custom end-of-line box; the three fixed
        /// choices disable it.
        /// </summary>
        private void radioButton5_CheckedChanged(object sender, EventArgs e)
        {

            EOLText.Enabled = false;
        }

        private void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            EOLText.Enabled = false;
        }

        private void radioButton7_CheckedChanged(object sender, EventArgs e)
        {
            EOLText.Enabled = false;
        }

        private void radioButton8_CheckedChanged(object sender, EventArgs e)
        {
            EOLText.Enabled = true;
        }

        /// <summary>
        /// Each optional parameter checkbox is unchecked and disabled when the selected device's
        /// MeasuredParameters has no entry of that type, so button1_Click can only collect
        /// parameters the device measures. Date and Time are not touched here; they are checked and
        /// disabled in the designer.
        /// </summary>
        private void deviceCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            IDevice device = (IDevice)deviceCombo.SelectedItem;
            if(device.MeasuredParameters.FindByType(ParameterType.Pressure) == null)
            {
                DataPressure.Checked = false;
                DataPressure.Enabled = false;
            }
            else DataPressure.Enabled = true;

            if (device.MeasuredParameters.FindByType(ParameterType.Temperature) == null)
            {
                DataTemperature.Checked = false;
                DataTemperature.Enabled = false;
            }
            else DataTemperature.Enabled = true;

            if (device.MeasuredParameters.FindByType(ParameterType.VolumetricFlow) == null)
            {
                DataVolumetric.Checked = false;
                DataVolumetric.Enabled = false;
            }
            else DataVolumetric.Enabled = true;

            if (device.MeasuredParameters.FindByType(ParameterType.MassFlow) == null)
            {
                DataMass.Checked = false;
                DataMass.Enabled = false;
            }
            else DataMass.Enabled = true;

            if (device.MeasuredParameters.FindByType(ParameterType.SetPoint) == null)
            {
                DataSetPoint.Checked = false;
                DataSetPoint.Enabled = false;
            }
            else DataSetPoint.Enabled = true;

            if (device.MeasuredParameters.FindByType(ParameterType.Totalizer) == null)
            {
                DataTotalizer.Checked = false;
                DataTotalizer.Enabled = false;
            }
            else DataTotalizer.Enabled = true;

            if (device.MeasuredParameters.FindByType(ParameterType.Gas) == null)
            {
                DataGas.Checked = false;
                DataGas.Enabled = false;
            }
            else DataGas.Enabled = true;
        }

        /// <summary>
        /// Adds one list view row for the selected device; nothing happens when no device is
        /// selected, and the same device can be added again as a separate row.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (deviceCombo.SelectedIndex >= 0)
            {
                // The list collects only measured parameter types, while s is the display text for
                // the Parameters column.
                ParameterTypeList l = new ParameterTypeList();
                string s = "";

                if (DataPressure.Checked)
                {
                    s = s + ",Pressure";
                    l.Add(ParameterType.Pressure);
                }
                if (DataTemperature.Checked)
                {
                    s = s + ",Temperature";
                    l.Add(ParameterType.Temperature);
                }
                if (DataVolumetric.Checked)
                {
                    s = s + ",Volumetric Flow";
                    l.Add(ParameterType.VolumetricFlow);
                }
                if (DataMass.Checked)
                {
                    s = s + ",Mass Flow";
                    l.Add(ParameterType.MassFlow);
                }
                if (DataSetPoint.Checked)
                {
                    s = s + ",Set Point";
                    l.Add(ParameterType.SetPoint);
                }
                if (DataTotalizer.Checked)
                {
                    s = s + ",Totalizer";
                    l.Add(ParameterType.Totalizer);
                }
                if (DataGas.Checked)
                {
                    s = s + ",Gas";
                    l.Add(ParameterType.Gas);
                }
                // Date and Time are always added to the display text but never to the
                // ParameterTypeList. The leading comma is then dropped: with Pressure and Gas
                // checked, ",Pressure,Gas,Date,Time" becomes "Pressure,Gas,Date,Time".
                s = s + ",Date,Time";
                if (s.Length > 0) s = s.Substring(1);

                IDevice device = (IDevice)deviceCombo.SelectedItem;

                ListViewItem i = new ListViewItem();
                // The row layout is read back by the Save handler: row Tag holds the IDevice and
                // subitem 1's Tag holds the ParameterTypeList.
                i.SubItems[0] = new ListViewItem.ListViewSubItem(i, device.ToString());
                i.SubItems.Add(new ListViewItem.ListViewSubItem(i, s));
                i.SubItems[1].Tag = l; //tag paramter list to the new row
                i.Tag = device; //tag device to the new row

                listView1.Items.Add(i);
            }

        }

        /// <summary>
        /// The four split radio buttons enable only the panel that matches the chosen split mode.
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            SplitSizePanel.Enabled = false;
            SplitTimePanel.Enabled = false;
            SplitSchedulePanel.Enabled = false;
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            SplitSizePanel.Enabled = true;
            SplitTimePanel.Enabled = false;
            SplitSchedulePanel.Enabled = false;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            SplitSizePanel.Enabled = false;
            SplitTimePanel.Enabled = true;
            SplitSchedulePanel.Enabled = false;
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            SplitSizePanel.Enabled = false;
            SplitTimePanel.Enabled = false;
            SplitSchedulePanel.Enabled = true;
            // TimeList is enabled only when ScheduleCombo is on index 0 at the moment this button
            // is checked; later combo changes do not alter its enabled state.
            if (ScheduleCombo.SelectedIndex == 0) TimeList.Enabled = true;
            else TimeList.Enabled = false;
        }

        /// <summary>
        /// Clears every checked hour whenever the schedule mode changes, so choices from one mode
        /// never carry into the other.
        /// </summary>
        private void ScheduleCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < TimeList.Items.Count; i++) TimeList.SetItemChecked(i, false);
        }

        /// <summary>
        /// With ScheduleCombo on index 0 several hours may be checked; on any other index only one
        /// can be, so every other item is unchecked. ItemCheck fires before the clicked item
        /// changes, so e.Index's new state is still applied after this returns.
        /// </summary>
        private void TimeList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (ScheduleCombo.SelectedIndex != 0)
            {
                // Detached while unchecking because each SetItemChecked raises ItemCheck again and
                // would re-enter this handler.
                TimeList.ItemCheck -= new ItemCheckEventHandler(TimeList_ItemCheck);
                for (int i = 0; i < TimeList.Items.Count; i++)
                {
                    if (i != e.Index) TimeList.SetItemChecked(i, false);
                }
                TimeList.ItemCheck += new ItemCheckEventHandler(TimeList_ItemCheck);
            }
        }

        /// <summary>
        /// Only the alarm option enables its minutes panel and only the schedule option enables the
        /// schedule panel; the manual and GalnoNex options disable both.
        /// </summary>
        private void StartManual_CheckedChanged(object sender, EventArgs e)
        {
            StopAlarmPanel.Enabled = false;
            StartSchedPanel.Enabled = false;
        }

        private void StartGalnoNex_CheckedChanged(object sender, EventArgs e)
        {
            StopAlarmPanel.Enabled = false;
            StartSchedPanel.Enabled = false;
        }

        private void StartAlarm_CheckedChanged(object sender, EventArgs e)
        {
            StopAlarmPanel.Enabled = true;
            StartSchedPanel.Enabled = false;
        }

        private void StartSchedule_CheckedChanged(object sender, EventArgs e)
        {
            StopAlarmPanel.Enabled = false;
            StartSchedPanel.Enabled = true;
        }

        /// <summary>
        /// Save handler. Any failed check shows a message and returns before SaveLog, so nothing is
        /// saved until every check passes. Indices 0 and 1 build a TextDataLog, 2 and 3 a
        /// HybridDataLog, and any other index, including no selection, a DatabaseDataLog.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            IDataLog l = null;
            if ((FileTypeCombo.SelectedIndex == 0) || (FileTypeCombo.SelectedIndex == 1))
            {
                TextDataLog newLog = new TextDataLog();

                if (PathText.Text.Length == 0 || PathText.Text.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                {
                    MessageBox.Show("Please enter a valid path.");
                    return;
                }
                // The path is saved to settings as soon as it passes the character check, before
                // the remaining fields are validated, so it is kept even if a later check aborts
                // the save.
                Properties.Settings.Default.LogPath = PathText.Text;
                Properties.Settings.Default.Save();

                // A missing folder is created only when the user answers Yes; answering No aborts
                // the save.
                DirectoryInfo d = new DirectoryInfo(PathText.Text);
                if (!d.Exists)
                {
                    if (MessageBox.Show("The directory does not exist.  Would you like to create it?", "", MessageBoxButtons.YesNo) == DialogResult.No) return;
                    d.Create();
                }
                if (FileNameText.Text.Length == 0 || FileNameText.Text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                {
                    MessageBox.Show("Please enter a valid file name.");
                    return;
                }

                // Example: path C:\Logs, name run1 and index 1 give C:\Logs\run1.csv;
                // DirectoryInfo.FullName supplies an absolute folder.
                string filename = d.FullName + "\\" + FileNameText.Text;
                switch (FileTypeCombo.SelectedIndex)
                {
                    case 0: filename = filename + ".txt";
                        break;
                    case 1: filename = filename + ".csv";
                        break;
                    case 2: filename = filename + ".accdb";
                        break;
                    case 3: filename = filename + ".mdb";
                        break;
                }

                FileInfo f = new FileInfo(filename);
                
                // An empty delimiter is allowed only after the user confirms it.
                if (DelimiterText.Text.Length == 0)
                {
                    if (MessageBox.Show("Are you sure you want to use a blank delimiter?", "", MessageBoxButtons.YesNo) == DialogResult.No) return;
                }
                if (radioButton8.Checked)
                {
                    if (MessageBox.Show("Are you sure you want to use a blank end of line character?", "", MessageBoxButtons.YesNo) == DialogResult.No) return;
                }

                newLog.Name = LogName.Text;
                newLog.FilePath = f.FullName;
                newLog.Delimiter = DelimiterText.Text;
                // The fixed choices map to "\r", "\n" and "\r\n"; Other stores EOLText exactly as
                // typed.
                if (radioButton5.Checked) newLog.EndOfLine = "\r";
                else if (radioButton6.Checked) newLog.EndOfLine = "\n";
                else if (radioButton7.Checked) newLog.EndOfLine = "\r\n";
                else newLog.EndOfLine = EOLText.Text;

                if (radioButton4.Checked) newLog.SplitType = SplitType.DoNotSplit;
                else if (radioButton1.Checked)
                {
                    newLog.SplitType = SplitType.FileSize;
                    try { newLog.Split_Bytes = (long)(Convert.ToDouble(textBox1.Text) * 1000); } //convert KB to B
                    catch
                    {
                        MessageBox.Show("Please enter a valid size.");
                        textBox1.Focus();
                        return;
                    }
                }
                else if (radioButton2.Checked)
                {
                    newLog.SplitType = SplitType.Time;
                    // The unit combo's index 1 (hours) multiplies by 60; every other index,
                    // including no selection, counts as minutes. For example, "1.5" hours gives
                    // SplitMinutes 90.
                    int min = 1;
                    if (comboBox1.SelectedIndex == 1) min = 60;
                    double time = 0;
                    try { time = Convert.ToDouble(textBox2.Text); }
                    catch
                    {
                        MessageBox.Show("Please enter a valid time.");
                        textBox2.Focus();
                        return;
                    }

                    newLog.SplitMinutes = time * min;
                }
                else if (radioButton3.Checked)
                {
                    // At least one hour must be checked for either schedule mode.
                    if (TimeList.CheckedIndices.Count == 0)
                    {
                        MessageBox.Show("Please check a split time.");
                        return;
                    }
                    if (ScheduleCombo.SelectedIndex == 0)
                    {
                        newLog.SplitType = SplitType.Schedule;
                        // The index of a checked TimeList item equals its hour, because the list
                        // runs from 12:00 AM at index 0 to 11:00 PM at index 23, so 2:00 PM (index
                        // 14) is stored as 840 minutes.
                        foreach (int i in TimeList.CheckedIndices)
                        {
                            newLog.SplitTimes.Add(i * 60); //convert hour to minutes
                        }
                    }
                    else
                    {
                        // In the single-selection mode only the first checked index is stored:
                        // index 3 gives 180 minutes.
                        newLog.SplitType = SplitType.ScheduleHourly;
                        newLog.SplitTimes.Add(TimeList.CheckedIndices[0] * 60);
                    }
                }


                // Index 0 is recorded as space-delimited and index 1 as delimited, but both use
                // DelimiterText as entered.
                if (FileTypeCombo.SelectedIndex == 0) newLog.Type = LogType.TextSpaceDelimited;
                else newLog.Type = LogType.TextDelimited;

                newLog.NameInSeries = seriesCheckbox.Checked;
                

                l = newLog;
            }
            else if ((FileTypeCombo.SelectedIndex == 2) || (FileTypeCombo.SelectedIndex == 3))
            {
                HybridDataLog newLog = new HybridDataLog();
                newLog.Name = LogName.Text;
                if (PathText.Text.Length == 0 || PathText.Text.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                {
                    MessageBox.Show("Please enter a valid path.");
                    return;
                }
                // Same path validation, saving to settings and folder creation as the text branch.
                Properties.Settings.Default.LogPath = PathText.Text;
                Properties.Settings.Default.Save();

                DirectoryInfo d = new DirectoryInfo(PathText.Text);
                if (!d.Exists)
                {
                    if (MessageBox.Show("The directory does not exist.  Would you like to create it?", "", MessageBoxButtons.YesNo) == DialogResult.No) return;
                    d.Create();
                }
                if (FileNameText.Text.Length == 0 || FileNameText.Text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                {
                    MessageBox.Show("Please enter a valid file name.");
                    return;
                }

                string filename = d.FullName + "\\" + FileNameText.Text;
                switch (FileTypeCombo.SelectedIndex)
                {
                    case 2: filename = filename + ".accdb";
                        break;
                    case 3: filename = filename + ".mdb";
                        break;
                }

                FileInfo f = new FileInfo(filename);

                string connstring = "";
                if (FileTypeCombo.SelectedIndex == 2)
                {
                    connstring = Properties.Settings.Default.ConnectionStringAccess2007;
                    newLog.DatabaseType = DabaseType.Access2007;
                }
                else if (FileTypeCombo.SelectedIndex == 3)
                {
                    connstring = Properties.Settings.Default.ConnectionStringAccess;
                    newLog.DatabaseType = DabaseType.Access;
                }

                newLog.DatabaseTable = DatabaseTable.Text;
                // Indices 0 to 4 receive empty strings and index 5 the full file path, so the
                // Access templates in settings take the file from {5}.
                newLog.ConnectionString = String.Format(connstring,
                    "", "", "", "", "", f.FullName);
                newLog.FilePath = f.FullName;
                // The fixed table name assigned here replaces the value taken from DatabaseTable
                // above.
                newLog.DatabaseTable = "GalnoNex";

                if (FileTypeCombo.SelectedIndex == 2) newLog.Type = LogType.AccessDatabase;
                else newLog.Type = LogType.AccessOldDatabase;

                l = newLog;
            }
            else
            {
                DatabaseDataLog newLog = new DatabaseDataLog();

                newLog.Name = LogName.Text;

                string connstring = "";
                if (FileTypeCombo.SelectedIndex == 4)
                {
                    connstring = Properties.Settings.Default.ConnectionStringMySQL;
                    newLog.Type = LogType.MySQLDatabase;
                }
                else if (FileTypeCombo.SelectedIndex == 5)
                {
                    connstring = Properties.Settings.Default.ConnectionStringSql;
                    newLog.Type = LogType.SQLDatabase;
                }

                newLog.DatabaseTable = DatabaseTable.Text;
                // Same argument order as the Test button, so a template that passes that test
                // formats the same way here.
                newLog.ConnectionString = String.Format(connstring,
                    DatabaseHost.Text, DatabasePort.Text, DatabaseUsername.Text, DatabasePassword.Text, DatabaseDatabase.Text);

                // The raw field values are stored beside the formatted connection string so
                // LoadLog can refill each text box when the log is edited.
                DatabaseVarHolder v = new DatabaseVarHolder();

                v.DatabaseHost = DatabaseHost.Text;
                v.DatabasePort = DatabasePort.Text;
                v.DatabaseUsername = DatabaseUsername.Text;
                v.DatabasePassword = DatabasePassword.Text;
                v.DatabaseDatabase = DatabaseDatabase.Text;
                v.DatabaseTable = DatabaseTable.Text;
                newLog.VarHolder = v;

                if (FileTypeCombo.SelectedIndex == 4) newLog.DatabaseType = DabaseType.MySQL;
                else newLog.DatabaseType = DabaseType.SQL;

                l = newLog;
            }

            // Start/stop settings apply to every log type. StartManual is checked in the designer,
            // and each mode's extra fields are read only when that mode is chosen.
            if (StartManual.Checked) l.StartStop = Infrastructure.Interface.StartStop.Manual;
            else if (StartGalnoNex.Checked) l.StartStop = Infrastructure.Interface.StartStop.Galnonex;
            else if (StartAlarm.Checked)
            {
                l.StartStop = Infrastructure.Interface.StartStop.OnAlarm;
                try
                {
                    l.AlarmMinutes = Convert.ToDouble(textBox5.Text);
                }
                catch
                {
                    MessageBox.Show("Please enter a valid number of minutes.");
                    return;
                }
            }
            else if (StartSchedule.Checked)
            {
                l.StartStop = Infrastructure.Interface.StartStop.Schedule;
                LogSchedule s = new LogSchedule();
                // The date comes from the date picker and the hour and minute from the time
                // picker, with seconds and milliseconds set to zero.
                s.NextStart = new DateTime(startDate.Value.Year, startDate.Value.Month, startDate.Value.Day, startTime.Value.Hour, startTime.Value.Minute, 0, 0);
                s.NextStop = new DateTime(stopDate.Value.Year, stopDate.Value.Month, stopDate.Value.Day, stopTime.Value.Hour, stopTime.Value.Minute, 0, 0);

                // The stop must be strictly after the start; equal values are rejected.
                if (s.NextStop <= s.NextStart)
                {
                    MessageBox.Show("Please enter a stop time later than the start time.");
                    return;
                }

                if (runOnce.Checked) s.Repeat = SchedRepeat.Once;
                else if (runDaily.Checked) s.Repeat = SchedRepeat.Daily;
                else if (runWeekly.Checked) s.Repeat = SchedRepeat.Weekly;
                else if (runMonthly.Checked) s.Repeat = SchedRepeat.Monthly;

                if (LogLate.Checked) s.RunLate = true;
                else s.RunLate = false;
                
                l.StartStopSchedule = s;
            }

            if (l != null)
            {
                // A log with no rows in the list view is refused; otherwise each row's tagged
                // device and parameter list is added as a data source.
                if (listView1.Items.Count > 0)
                {
                    foreach (ListViewItem i in listView1.Items)
                    {
                        IDevice d = (IDevice)i.Tag;
                        ParameterTypeList paramlist = (ParameterTypeList)i.SubItems[1].Tag;
                        l.AddDataSource(d, paramlist);
                    }
                }
                else
                {
                    MessageBox.Show("Please add at least one data source to the log.");
                    return;
                }
            }
            // Reached only after every check has passed; the containing form is passed along with
            // the log.
            _presenter.SaveLog(l,this.FindForm());
        }

        /// <summary>
        /// Fills the controls from an existing log, casting it by its Type. Any exception shows a
        /// message box and leaves the controls partly filled.
        /// </summary>
        private void LoadLog(IDataLog l)
        {
            try
            {
                LogName.Text = l.Name;
                if (l.Type == LogType.TextSpaceDelimited || l.Type == LogType.TextDelimited)
                {
                    seriesCheckbox.Checked = ((TextDataLog)l).NameInSeries;
                }
                // Setting SelectedIndex raises FileTypeCombo_SelectedIndexChanged, which sets the
                // matching panels and splitting tab state.
                switch (l.Type)
                {
                    case LogType.TextSpaceDelimited: FileTypeCombo.SelectedIndex = 0;
                        break;
                    case LogType.TextDelimited: FileTypeCombo.SelectedIndex = 1;
                        break;
                    case LogType.AccessDatabase: FileTypeCombo.SelectedIndex = 2;
                        break;
                    case LogType.AccessOldDatabase: FileTypeCombo.SelectedIndex = 3;
                        break;
                    case LogType.MySQLDatabase: FileTypeCombo.SelectedIndex = 4;
                        break;
                    case LogType.SQLDatabase: FileTypeCombo.SelectedIndex = 5;
                        break;
                }

                if (l.Type == LogType.TextDelimited || l.Type == LogType.TextSpaceDelimited)
                {
                    TextDataLog d = (TextDataLog)l;
                    FileInfo f = new FileInfo(d.FilePath);
                    PathText.Text = f.Directory.FullName;

                    // Removes the extension so the Save handler can add it back: run1.csv becomes
                    // run1.
                    FileNameText.Text = f.Name.Replace(f.Extension, "");

                    DelimiterText.Text = d.Delimiter;

                    if (d.EndOfLine == "\r") radioButton5.Checked = true;
                    else if (d.EndOfLine == "\n") radioButton6.Checked = true;
                    else if (d.EndOfLine == "\r\n") radioButton7.Checked = true;
                    else
                    {
                        // Any end of line other than the three fixed ones is treated as Other and
                        // shown in EOLText.
                        radioButton8.Checked = true;
                        EOLText.Text = d.EndOfLine;
                    }

                    switch (d.SplitType)
                    {
                        case SplitType.DoNotSplit:
                            radioButton4.Checked = true;
                            break;
                        case SplitType.FileSize:
                            radioButton1.Checked = true;
                            // Converts bytes back to kilobytes at 1000 per KB, rounded to two
                            // places: 2500 becomes 2.5.
                            textBox1.Text = Math.Round((d.Split_Bytes / 1000.0), 2).ToString();
                            break;
                        case SplitType.Time:
                            radioButton2.Checked = true;
                            // The unit is always set to minutes, so a 1.5-hour split is shown as
                            // 90 minute(s).
                            comboBox1.SelectedIndex = 0;
                            textBox2.Text = d.SplitMinutes.ToString();
                            break;
                        case SplitType.Schedule:
                            radioButton3.Checked = true;
                            // Selecting a ScheduleCombo index clears TimeList through its change
                            // handler, so the combo is set before the stored hours are checked.
                            ScheduleCombo.SelectedIndex = 0;
                            foreach (int i in d.SplitTimes)
                            {
                                // Integer division maps stored minutes back to the hour index: 840
                                // becomes item 14 (2:00 PM).
                                TimeList.SetItemChecked((i / 60), true); //convert minutes to hours
                            }
                            break;
                        case SplitType.ScheduleHourly:
                            radioButton3.Checked = true;
                            // Index 1 is the single-selection mode, so the ItemCheck handler keeps
                            // only one hour checked while these items are checked.
                            ScheduleCombo.SelectedIndex = 1;
                            foreach (int i in d.SplitTimes)
                            {
                                TimeList.SetItemChecked((i / 60), true); //convert minutes to hours
                            }
                            break;
                    }
                }
                else if (l.Type == LogType.AccessDatabase || l.Type == LogType.AccessOldDatabase)
                {
                    HybridDataLog d = (HybridDataLog)l;
                    FileInfo f = new FileInfo(d.FilePath);
                    PathText.Text = f.Directory.FullName;

                    FileNameText.Text = f.Name.Replace(f.Extension, "");
                }
                else
                {
                    DatabaseDataLog d = (DatabaseDataLog)l;
                    DatabaseHost.Text = d.VarHolder.DatabaseHost;
                    DatabasePort.Text = d.VarHolder.DatabasePort;
                    DatabaseUsername.Text = d.VarHolder.DatabaseUsername;
                    DatabasePassword.Text = d.VarHolder.DatabasePassword;
                    DatabaseDatabase.Text = d.VarHolder.DatabaseDatabase;
                    DatabaseTable.Text = d.VarHolder.DatabaseTable;
                }


                // Rebuilds each row with the same layout button1_Click uses, so the Save handler
                // can read the device and parameter list back from the tags.
                foreach (LogDataHolder dh in l.GetDataSources())
                {
                    ListViewItem i = new ListViewItem();
                    i.SubItems[0] = new ListViewItem.ListViewSubItem(i, dh.Device.Name);
                    i.SubItems.Add(new ListViewItem.ListViewSubItem(i, dh.ParamaeterListString()));
                    i.SubItems[1].Tag = dh.p; //tag paramter list to the new row
                    i.Tag = dh.Device; //tag device to the new row

                    listView1.Items.Add(i);
                }

                // Checking a radio button raises its CheckedChanged handler, which enables the
                // alarm or schedule panel to match.
                if (l.StartStop == Infrastructure.Interface.StartStop.Manual) StartManual.Checked = true;
                else if (l.StartStop == Infrastructure.Interface.StartStop.Galnonex) StartGalnoNex.Checked = true;
                else if (l.StartStop == Infrastructure.Interface.StartStop.OnAlarm)
                {
                    StartAlarm.Checked = true;
                    textBox5.Text = l.AlarmMinutes.ToString();
                }
                else if (l.StartStop == Infrastructure.Interface.StartStop.Schedule)
                {
                    StartSchedule.Checked = true;

                    // Each picker receives the full date and time, but the Save handler reads only
                    // the date from the date pickers and only the hour and minute from the time
                    // pickers.
                    startDate.Value = l.StartStopSchedule.NextStart;
                    startTime.Value = l.StartStopSchedule.NextStart;
                    stopDate.Value = l.StartStopSchedule.NextStop;
                    stopTime.Value = l.StartStopSchedule.NextStop;

                    switch (l.StartStopSchedule.Repeat)
                    {
                        case SchedRepeat.Once: 
                            runOnce.Checked = true;
                            // When the schedule's dateModified flag is set, both pickers move
                            // forward ten minutes. The date picker changes only across midnight:
                            // 23:55 becomes 00:05 on the next day.
                            if (l.StartStopSchedule.dateModified)
                            {
                                startTime.Value = startTime.Value.AddMinutes(10);
                                startDate.Value = startDate.Value.AddMinutes(10);
                            }
                            break;
                        case SchedRepeat.Daily: runDaily.Checked = true;
                            break;
                        case SchedRepeat.Weekly: runWeekly.Checked = true;
                            break;
                        case SchedRepeat.Monthly: runMonthly.Checked = true;
                            break;
                    }

                    LogLate.Checked = l.StartStopSchedule.RunLate;
                }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                }
            }

            /// <summary>
            /// Removes every row whose checkbox is ticked in the list view; the selection highlight
            /// is ignored.
            /// </summary>
            private void button4_Click(object sender, EventArgs e)
            {
                if (listView1.CheckedIndices.Count > 0)
                {
                    foreach (ListViewItem i in listView1.CheckedItems)
                    {
                        listView1.Items.Remove(i);
                    }
                }
            }

            /// <summary>
            /// The view disposes its presenter along with itself, so the presenter is not reused
            /// after the view is closed.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (_presenter != null)
                        _presenter.Dispose();

                    if (components != null)
                        components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Designer-built layout. Defaults used elsewhere are set here: delimiter ",", Windows
            /// end of line, port 3306, host localhost, a 1 KB split size, a 30-unit split time, 30
            /// alarm minutes, manual start and a one-time schedule.
            /// </summary>
            private void InitializeComponent()
            {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.LogName = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.FileTypeCombo = new System.Windows.Forms.ComboBox();
            this.FileGroup = new System.Windows.Forms.GroupBox();
            this.FileNamePanel = new System.Windows.Forms.Panel();
            this.FileNameText = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.DelimiterPanel = new System.Windows.Forms.Panel();
            this.DelimiterText = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.EndofLinePanel = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.EOLText = new System.Windows.Forms.TextBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.PathText = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.DatabaseGroup = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.DatabaseTable = new System.Windows.Forms.TextBox();
            this.DatabaseDatabase = new System.Windows.Forms.TextBox();
            this.DatabasePassword = new System.Windows.Forms.TextBox();
            this.DatabaseUsername = new System.Windows.Forms.TextBox();
            this.DatabasePort = new System.Windows.Forms.TextBox();
            this.DatabaseHost = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button4 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DataTime = new System.Windows.Forms.CheckBox();
            this.DataDate = new System.Windows.Forms.CheckBox();
            this.DataGas = new System.Windows.Forms.CheckBox();
            this.DataTotalizer = new System.Windows.Forms.CheckBox();
            this.DataSetPoint = new System.Windows.Forms.CheckBox();
            this.DataMass = new System.Windows.Forms.CheckBox();
            this.DataVolumetric = new System.Windows.Forms.CheckBox();
            this.DataTemperature = new System.Windows.Forms.CheckBox();
            this.DataPressure = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.deviceCombo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.SplitSchedulePanel = new System.Windows.Forms.Panel();
            this.ScheduleCombo = new System.Windows.Forms.ComboBox();
            this.TimeList = new System.Windows.Forms.CheckedListBox();
            this.SplitTimePanel = new System.Windows.Forms.Panel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SplitSizePanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.StartSchedPanel = new System.Windows.Forms.Panel();
            this.LogLate = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.startTime = new System.Windows.Forms.DateTimePicker();
            this.stopDate = new System.Windows.Forms.DateTimePicker();
            this.startDate = new System.Windows.Forms.DateTimePicker();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.runMonthly = new System.Windows.Forms.RadioButton();
            this.stopTime = new System.Windows.Forms.DateTimePicker();
            this.runWeekly = new System.Windows.Forms.RadioButton();
            this.runOnce = new System.Windows.Forms.RadioButton();
            this.runDaily = new System.Windows.Forms.RadioButton();
            this.StartSchedule = new System.Windows.Forms.RadioButton();
            this.StopAlarmPanel = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.StartAlarm = new System.Windows.Forms.RadioButton();
            this.StartGalnoNex = new System.Windows.Forms.RadioButton();
            this.StartManual = new System.Windows.Forms.RadioButton();
            this.button3 = new System.Windows.Forms.Button();
            this.seriesCheckbox = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.FileGroup.SuspendLayout();
            this.FileNamePanel.SuspendLayout();
            this.DelimiterPanel.SuspendLayout();
            this.EndofLinePanel.SuspendLayout();
            this.DatabaseGroup.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SplitSchedulePanel.SuspendLayout();
            this.SplitTimePanel.SuspendLayout();
            this.SplitSizePanel.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.StartSchedPanel.SuspendLayout();
            this.StopAlarmPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(484, 484);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage4.Controls.Add(this.LogName);
            this.tabPage4.Controls.Add(this.label19);
            this.tabPage4.Controls.Add(this.FileTypeCombo);
            this.tabPage4.Controls.Add(this.FileGroup);
            this.tabPage4.Controls.Add(this.label6);
            this.tabPage4.Controls.Add(this.DatabaseGroup);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(476, 458);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "File Options";
            // 
            // LogName
            // 
            this.LogName.Location = new System.Drawing.Point(64, 6);
            this.LogName.Name = "LogName";
            this.LogName.Size = new System.Drawing.Size(275, 20);
            this.LogName.TabIndex = 12;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(7, 9);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(59, 13);
            this.label19.TabIndex = 11;
            this.label19.Text = "Log Name:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FileTypeCombo
            // 
            this.FileTypeCombo.FormattingEnabled = true;
            this.FileTypeCombo.Items.AddRange(new object[] {
            "Text File (.txt)",
            "Comma Delimited (.csv)",
            "Access 2007 Database (.accdb)",
            "Access Database (non-2007) (.mdb)",
            "MySQL Database",
            "MSSQL Database"});
            this.FileTypeCombo.Location = new System.Drawing.Point(64, 31);
            this.FileTypeCombo.Name = "FileTypeCombo";
            this.FileTypeCombo.Size = new System.Drawing.Size(275, 21);
            this.FileTypeCombo.TabIndex = 1;
            this.FileTypeCombo.Text = "Text File (.txt)";
            this.FileTypeCombo.SelectedIndexChanged += new System.EventHandler(this.FileTypeCombo_SelectedIndexChanged);
            // 
            // FileGroup
            // 
            this.FileGroup.Controls.Add(this.seriesCheckbox);
            this.FileGroup.Controls.Add(this.FileNamePanel);
            this.FileGroup.Controls.Add(this.DelimiterPanel);
            this.FileGroup.Controls.Add(this.EndofLinePanel);
            this.FileGroup.Controls.Add(this.PathText);
            this.FileGroup.Controls.Add(this.BrowseButton);
            this.FileGroup.Controls.Add(this.label7);
            this.FileGroup.Location = new System.Drawing.Point(9, 58);
            this.FileGroup.Name = "FileGroup";
            this.FileGroup.Size = new System.Drawing.Size(451, 208);
            this.FileGroup.TabIndex = 8;
            this.FileGroup.TabStop = false;
            this.FileGroup.Text = "File";
            // 
            // FileNamePanel
            // 
            this.FileNamePanel.Controls.Add(this.FileNameText);
            this.FileNamePanel.Controls.Add(this.label16);
            this.FileNamePanel.Location = new System.Drawing.Point(1, 45);
            this.FileNamePanel.Name = "FileNamePanel";
            this.FileNamePanel.Size = new System.Drawing.Size(408, 28);
            this.FileNamePanel.TabIndex = 16;
            // 
            // FileNameText
            // 
            this.FileNameText.Location = new System.Drawing.Point(82, 4);
            this.FileNameText.Name = "FileNameText";
            this.FileNameText.Size = new System.Drawing.Size(275, 20);
            this.FileNameText.TabIndex = 7;
            this.FileNameText.TextChanged += new System.EventHandler(this.FileNameText_TextChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(19, 7);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(57, 13);
            this.label16.TabIndex = 1;
            this.label16.Text = "File Name:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DelimiterPanel
            // 
            this.DelimiterPanel.Controls.Add(this.DelimiterText);
            this.DelimiterPanel.Controls.Add(this.label8);
            this.DelimiterPanel.Location = new System.Drawing.Point(3, 74);
            this.DelimiterPanel.Name = "DelimiterPanel";
            this.DelimiterPanel.Size = new System.Drawing.Size(200, 28);
            this.DelimiterPanel.TabIndex = 15;
            // 
            // DelimiterText
            // 
            this.DelimiterText.Location = new System.Drawing.Point(82, 4);
            this.DelimiterText.Name = "DelimiterText";
            this.DelimiterText.Size = new System.Drawing.Size(41, 20);
            this.DelimiterText.TabIndex = 7;
            this.DelimiterText.Text = ",";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Data Delimiter:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EndofLinePanel
            // 
            this.EndofLinePanel.Controls.Add(this.label9);
            this.EndofLinePanel.Controls.Add(this.EOLText);
            this.EndofLinePanel.Controls.Add(this.radioButton5);
            this.EndofLinePanel.Controls.Add(this.radioButton6);
            this.EndofLinePanel.Controls.Add(this.radioButton8);
            this.EndofLinePanel.Controls.Add(this.radioButton7);
            this.EndofLinePanel.Location = new System.Drawing.Point(9, 101);
            this.EndofLinePanel.Name = "EndofLinePanel";
            this.EndofLinePanel.Size = new System.Drawing.Size(236, 89);
            this.EndofLinePanel.TabIndex = 14;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "End of Line:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EOLText
            // 
            this.EOLText.Location = new System.Drawing.Point(124, 60);
            this.EOLText.Name = "EOLText";
            this.EOLText.Size = new System.Drawing.Size(22, 20);
            this.EOLText.TabIndex = 13;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(76, 7);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(116, 17);
            this.radioButton5.TabIndex = 9;
            this.radioButton5.Text = "Carriage Return (\\r)";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(76, 24);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(90, 17);
            this.radioButton6.TabIndex = 10;
            this.radioButton6.Text = "New Line (\\n)";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new System.EventHandler(this.radioButton6_CheckedChanged);
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Location = new System.Drawing.Point(76, 61);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(51, 17);
            this.radioButton8.TabIndex = 12;
            this.radioButton8.Text = "Other";
            this.radioButton8.UseVisualStyleBackColor = true;
            this.radioButton8.CheckedChanged += new System.EventHandler(this.radioButton8_CheckedChanged);
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Checked = true;
            this.radioButton7.Location = new System.Drawing.Point(76, 42);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(151, 17);
            this.radioButton7.TabIndex = 11;
            this.radioButton7.TabStop = true;
            this.radioButton7.Text = "Windows® Standard (\\r\\n)";
            this.radioButton7.UseVisualStyleBackColor = true;
            this.radioButton7.CheckedChanged += new System.EventHandler(this.radioButton7_CheckedChanged);
            // 
            // PathText
            // 
            this.PathText.Location = new System.Drawing.Point(82, 19);
            this.PathText.Name = "PathText";
            this.PathText.Size = new System.Drawing.Size(276, 20);
            this.PathText.TabIndex = 6;
            this.PathText.TextChanged += new System.EventHandler(this.PathText_TextChanged);
            // 
            // BrowseButton
            // 
            this.BrowseButton.Location = new System.Drawing.Point(364, 17);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(64, 23);
            this.BrowseButton.TabIndex = 7;
            this.BrowseButton.Text = "Browse";
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(44, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 24);
            this.label7.TabIndex = 5;
            this.label7.Text = "Path:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "File Type:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DatabaseGroup
            // 
            this.DatabaseGroup.Controls.Add(this.button2);
            this.DatabaseGroup.Controls.Add(this.DatabaseTable);
            this.DatabaseGroup.Controls.Add(this.DatabaseDatabase);
            this.DatabaseGroup.Controls.Add(this.DatabasePassword);
            this.DatabaseGroup.Controls.Add(this.DatabaseUsername);
            this.DatabaseGroup.Controls.Add(this.DatabasePort);
            this.DatabaseGroup.Controls.Add(this.DatabaseHost);
            this.DatabaseGroup.Controls.Add(this.label15);
            this.DatabaseGroup.Controls.Add(this.label14);
            this.DatabaseGroup.Controls.Add(this.label13);
            this.DatabaseGroup.Controls.Add(this.label12);
            this.DatabaseGroup.Controls.Add(this.label11);
            this.DatabaseGroup.Controls.Add(this.label10);
            this.DatabaseGroup.Location = new System.Drawing.Point(12, 272);
            this.DatabaseGroup.Name = "DatabaseGroup";
            this.DatabaseGroup.Size = new System.Drawing.Size(448, 153);
            this.DatabaseGroup.TabIndex = 1;
            this.DatabaseGroup.TabStop = false;
            this.DatabaseGroup.Text = "Database";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(367, 124);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 14;
            this.button2.Text = "Test";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // DatabaseTable
            // 
            this.DatabaseTable.Location = new System.Drawing.Point(68, 116);
            this.DatabaseTable.Name = "DatabaseTable";
            this.DatabaseTable.Size = new System.Drawing.Size(238, 20);
            this.DatabaseTable.TabIndex = 13;
            // 
            // DatabaseDatabase
            // 
            this.DatabaseDatabase.Location = new System.Drawing.Point(68, 92);
            this.DatabaseDatabase.Name = "DatabaseDatabase";
            this.DatabaseDatabase.Size = new System.Drawing.Size(238, 20);
            this.DatabaseDatabase.TabIndex = 12;
            // 
            // DatabasePassword
            // 
            this.DatabasePassword.Location = new System.Drawing.Point(68, 69);
            this.DatabasePassword.Name = "DatabasePassword";
            this.DatabasePassword.PasswordChar = '*';
            this.DatabasePassword.Size = new System.Drawing.Size(238, 20);
            this.DatabasePassword.TabIndex = 11;
            this.DatabasePassword.UseSystemPasswordChar = true;
            // 
            // DatabaseUsername
            // 
            this.DatabaseUsername.Location = new System.Drawing.Point(68, 46);
            this.DatabaseUsername.Name = "DatabaseUsername";
            this.DatabaseUsername.Size = new System.Drawing.Size(238, 20);
            this.DatabaseUsername.TabIndex = 10;
            // 
            // DatabasePort
            // 
            this.DatabasePort.Location = new System.Drawing.Point(338, 22);
            this.DatabasePort.Name = "DatabasePort";
            this.DatabasePort.Size = new System.Drawing.Size(49, 20);
            this.DatabasePort.TabIndex = 9;
            this.DatabasePort.Text = "3306";
            // 
            // DatabaseHost
            // 
            this.DatabaseHost.Location = new System.Drawing.Point(68, 22);
            this.DatabaseHost.Name = "DatabaseHost";
            this.DatabaseHost.Size = new System.Drawing.Size(238, 20);
            this.DatabaseHost.TabIndex = 8;
            this.DatabaseHost.Text = "localhost";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(30, 119);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(37, 13);
            this.label15.TabIndex = 7;
            this.label15.Text = "Table:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(11, 95);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(56, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "Database:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(11, 72);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(56, 13);
            this.label13.TabIndex = 5;
            this.label13.Text = "Password:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 49);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "Username:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(312, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Port:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(35, 25);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Host:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.button4);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.listView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(476, 458);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Data";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(394, 243);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 4;
            this.button4.Text = "Remove";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.Controls.Add(this.DataTime);
            this.groupBox1.Controls.Add(this.DataDate);
            this.groupBox1.Controls.Add(this.DataGas);
            this.groupBox1.Controls.Add(this.DataTotalizer);
            this.groupBox1.Controls.Add(this.DataSetPoint);
            this.groupBox1.Controls.Add(this.DataMass);
            this.groupBox1.Controls.Add(this.DataVolumetric);
            this.groupBox1.Controls.Add(this.DataTemperature);
            this.groupBox1.Controls.Add(this.DataPressure);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.deviceCombo);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(8, 274);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(461, 166);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "New Data Source";
            // 
            // DataTime
            // 
            this.DataTime.Checked = true;
            this.DataTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DataTime.Enabled = false;
            this.DataTime.Location = new System.Drawing.Point(323, 105);
            this.DataTime.Name = "DataTime";
            this.DataTime.Size = new System.Drawing.Size(81, 24);
            this.DataTime.TabIndex = 17;
            this.DataTime.Tag = "8";
            this.DataTime.Text = "Time";
            // 
            // DataDate
            // 
            this.DataDate.Checked = true;
            this.DataDate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DataDate.Enabled = false;
            this.DataDate.Location = new System.Drawing.Point(323, 79);
            this.DataDate.Name = "DataDate";
            this.DataDate.Size = new System.Drawing.Size(81, 24);
            this.DataDate.TabIndex = 16;
            this.DataDate.Tag = "7";
            this.DataDate.Text = "Date";
            // 
            // DataGas
            // 
            this.DataGas.Location = new System.Drawing.Point(323, 57);
            this.DataGas.Name = "DataGas";
            this.DataGas.Size = new System.Drawing.Size(81, 24);
            this.DataGas.TabIndex = 15;
            this.DataGas.Tag = "6";
            this.DataGas.Text = "Gas";
            // 
            // DataTotalizer
            // 
            this.DataTotalizer.Location = new System.Drawing.Point(203, 105);
            this.DataTotalizer.Name = "DataTotalizer";
            this.DataTotalizer.Size = new System.Drawing.Size(104, 24);
            this.DataTotalizer.TabIndex = 14;
            this.DataTotalizer.Tag = "5";
            this.DataTotalizer.Text = "Totalizer";
            // 
            // DataSetPoint
            // 
            this.DataSetPoint.Location = new System.Drawing.Point(203, 81);
            this.DataSetPoint.Name = "DataSetPoint";
            this.DataSetPoint.Size = new System.Drawing.Size(104, 24);
            this.DataSetPoint.TabIndex = 13;
            this.DataSetPoint.Tag = "4";
            this.DataSetPoint.Text = "Set Point";
            // 
            // DataMass
            // 
            this.DataMass.Location = new System.Drawing.Point(203, 57);
            this.DataMass.Name = "DataMass";
            this.DataMass.Size = new System.Drawing.Size(104, 24);
            this.DataMass.TabIndex = 12;
            this.DataMass.Tag = "3";
            this.DataMass.Text = "Mass Flow";
            // 
            // DataVolumetric
            // 
            this.DataVolumetric.Location = new System.Drawing.Point(75, 105);
            this.DataVolumetric.Name = "DataVolumetric";
            this.DataVolumetric.Size = new System.Drawing.Size(104, 24);
            this.DataVolumetric.TabIndex = 11;
            this.DataVolumetric.Tag = "2";
            this.DataVolumetric.Text = "Volumetric Flow";
            // 
            // DataTemperature
            // 
            this.DataTemperature.Location = new System.Drawing.Point(75, 81);
            this.DataTemperature.Name = "DataTemperature";
            this.DataTemperature.Size = new System.Drawing.Size(104, 24);
            this.DataTemperature.TabIndex = 10;
            this.DataTemperature.Tag = "1";
            this.DataTemperature.Text = "Temperature";
            // 
            // DataPressure
            // 
            this.DataPressure.Location = new System.Drawing.Point(75, 57);
            this.DataPressure.Name = "DataPressure";
            this.DataPressure.Size = new System.Drawing.Size(104, 24);
            this.DataPressure.TabIndex = 9;
            this.DataPressure.Tag = "0";
            this.DataPressure.Text = "Pressure";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(374, 132);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "Add Source";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Parameter:";
            // 
            // deviceCombo
            // 
            this.deviceCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceCombo.FormattingEnabled = true;
            this.deviceCombo.Location = new System.Drawing.Point(75, 23);
            this.deviceCombo.Name = "deviceCombo";
            this.deviceCombo.Size = new System.Drawing.Size(376, 21);
            this.deviceCombo.TabIndex = 2;
            this.deviceCombo.SelectedIndexChanged += new System.EventHandler(this.deviceCombo_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Device:";
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(7, 6);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(462, 231);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Device";
            this.columnHeader1.Width = 133;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Parameters";
            this.columnHeader2.Width = 307;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.SplitSchedulePanel);
            this.tabPage2.Controls.Add(this.SplitTimePanel);
            this.tabPage2.Controls.Add(this.SplitSizePanel);
            this.tabPage2.Controls.Add(this.radioButton4);
            this.tabPage2.Controls.Add(this.radioButton3);
            this.tabPage2.Controls.Add(this.radioButton2);
            this.tabPage2.Controls.Add(this.radioButton1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(476, 458);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "File Splitting";
            // 
            // SplitSchedulePanel
            // 
            this.SplitSchedulePanel.Controls.Add(this.ScheduleCombo);
            this.SplitSchedulePanel.Controls.Add(this.TimeList);
            this.SplitSchedulePanel.Location = new System.Drawing.Point(46, 147);
            this.SplitSchedulePanel.Name = "SplitSchedulePanel";
            this.SplitSchedulePanel.Size = new System.Drawing.Size(181, 192);
            this.SplitSchedulePanel.TabIndex = 15;
            // 
            // ScheduleCombo
            // 
            this.ScheduleCombo.FormattingEnabled = true;
            this.ScheduleCombo.Items.AddRange(new object[] {
            "Hourly",
            "Daily"});
            this.ScheduleCombo.Location = new System.Drawing.Point(3, 3);
            this.ScheduleCombo.Name = "ScheduleCombo";
            this.ScheduleCombo.Size = new System.Drawing.Size(173, 21);
            this.ScheduleCombo.TabIndex = 10;
            this.ScheduleCombo.Text = "Hourly";
            this.ScheduleCombo.SelectedIndexChanged += new System.EventHandler(this.ScheduleCombo_SelectedIndexChanged);
            // 
            // TimeList
            // 
            this.TimeList.FormattingEnabled = true;
            this.TimeList.Items.AddRange(new object[] {
            "12:00 AM",
            "1:00 AM",
            "2:00 AM",
            "3:00 AM",
            "4:00 AM",
            "5:00 AM",
            "6:00 AM",
            "7:00 AM",
            "8:00 AM",
            "9:00 AM",
            "10:00 AM",
            "11:00 AM",
            "12:00 PM",
            "1:00 PM",
            "2:00 PM",
            "3:00 PM",
            "4:00 PM",
            "5:00 PM",
            "6:00 PM",
            "7:00 PM",
            "8:00 PM",
            "9:00 PM",
            "10:00 PM",
            "11:00 PM"});
            this.TimeList.Location = new System.Drawing.Point(4, 30);
            this.TimeList.Name = "TimeList";
            this.TimeList.Size = new System.Drawing.Size(174, 154);
            this.TimeList.TabIndex = 12;
            // 
            // SplitTimePanel
            // 
            this.SplitTimePanel.Controls.Add(this.textBox2);
            this.SplitTimePanel.Controls.Add(this.comboBox1);
            this.SplitTimePanel.Controls.Add(this.label5);
            this.SplitTimePanel.Location = new System.Drawing.Point(46, 97);
            this.SplitTimePanel.Name = "SplitTimePanel";
            this.SplitTimePanel.Size = new System.Drawing.Size(227, 29);
            this.SplitTimePanel.TabIndex = 14;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(79, 2);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(25, 20);
            this.textBox2.TabIndex = 8;
            this.textBox2.Text = "30";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "minute(s)",
            "hour(s)"});
            this.comboBox1.Location = new System.Drawing.Point(107, 2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(100, 21);
            this.comboBox1.TabIndex = 9;
            this.comboBox1.Text = "minute(s)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Split files every ";
            // 
            // SplitSizePanel
            // 
            this.SplitSizePanel.Controls.Add(this.label4);
            this.SplitSizePanel.Controls.Add(this.textBox1);
            this.SplitSizePanel.Controls.Add(this.label1);
            this.SplitSizePanel.Location = new System.Drawing.Point(46, 58);
            this.SplitSizePanel.Name = "SplitSizePanel";
            this.SplitSizePanel.Size = new System.Drawing.Size(189, 23);
            this.SplitSizePanel.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(122, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "KB";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(79, 2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(44, 20);
            this.textBox1.TabIndex = 5;
            this.textBox1.Text = "1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Split files every ";
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Checked = true;
            this.radioButton4.Location = new System.Drawing.Point(18, 16);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(78, 17);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = "Do not split";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(18, 126);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(106, 17);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "Split on schedule";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(18, 83);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(81, 17);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "Split by time";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(18, 42);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(96, 17);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "Split by file size";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.StartSchedPanel);
            this.tabPage3.Controls.Add(this.StartSchedule);
            this.tabPage3.Controls.Add(this.StopAlarmPanel);
            this.tabPage3.Controls.Add(this.StartAlarm);
            this.tabPage3.Controls.Add(this.StartGalnoNex);
            this.tabPage3.Controls.Add(this.StartManual);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(476, 458);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Start/Stop";
            // 
            // StartSchedPanel
            // 
            this.StartSchedPanel.Controls.Add(this.LogLate);
            this.StartSchedPanel.Controls.Add(this.label22);
            this.StartSchedPanel.Controls.Add(this.startTime);
            this.StartSchedPanel.Controls.Add(this.stopDate);
            this.StartSchedPanel.Controls.Add(this.startDate);
            this.StartSchedPanel.Controls.Add(this.label20);
            this.StartSchedPanel.Controls.Add(this.label21);
            this.StartSchedPanel.Controls.Add(this.runMonthly);
            this.StartSchedPanel.Controls.Add(this.stopTime);
            this.StartSchedPanel.Controls.Add(this.runWeekly);
            this.StartSchedPanel.Controls.Add(this.runOnce);
            this.StartSchedPanel.Controls.Add(this.runDaily);
            this.StartSchedPanel.Location = new System.Drawing.Point(44, 140);
            this.StartSchedPanel.Name = "StartSchedPanel";
            this.StartSchedPanel.Size = new System.Drawing.Size(288, 194);
            this.StartSchedPanel.TabIndex = 28;
            // 
            // LogLate
            // 
            this.LogLate.AutoSize = true;
            this.LogLate.Location = new System.Drawing.Point(12, 160);
            this.LogLate.Name = "LogLate";
            this.LogLate.Size = new System.Drawing.Size(113, 17);
            this.LogLate.TabIndex = 32;
            this.LogLate.Text = "Start logging if late";
            this.LogLate.UseVisualStyleBackColor = true;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(9, 61);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(30, 13);
            this.label22.TabIndex = 31;
            this.label22.Text = "Run:";
            // 
            // startTime
            // 
            this.startTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.startTime.Location = new System.Drawing.Point(154, 6);
            this.startTime.Name = "startTime";
            this.startTime.ShowUpDown = true;
            this.startTime.Size = new System.Drawing.Size(106, 20);
            this.startTime.TabIndex = 30;
            // 
            // stopDate
            // 
            this.stopDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.stopDate.Location = new System.Drawing.Point(44, 32);
            this.stopDate.Name = "stopDate";
            this.stopDate.Size = new System.Drawing.Size(104, 20);
            this.stopDate.TabIndex = 19;
            // 
            // startDate
            // 
            this.startDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDate.Location = new System.Drawing.Point(44, 6);
            this.startDate.Name = "startDate";
            this.startDate.Size = new System.Drawing.Size(104, 20);
            this.startDate.TabIndex = 29;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(7, 9);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(32, 13);
            this.label20.TabIndex = 20;
            this.label20.Text = "Start:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(7, 35);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(32, 13);
            this.label21.TabIndex = 21;
            this.label21.Text = "Stop:";
            // 
            // runMonthly
            // 
            this.runMonthly.AutoSize = true;
            this.runMonthly.Location = new System.Drawing.Point(44, 128);
            this.runMonthly.Name = "runMonthly";
            this.runMonthly.Size = new System.Drawing.Size(62, 17);
            this.runMonthly.TabIndex = 27;
            this.runMonthly.Text = "Monthly";
            this.runMonthly.UseVisualStyleBackColor = true;
            // 
            // stopTime
            // 
            this.stopTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.stopTime.Location = new System.Drawing.Point(154, 32);
            this.stopTime.Name = "stopTime";
            this.stopTime.ShowUpDown = true;
            this.stopTime.Size = new System.Drawing.Size(106, 20);
            this.stopTime.TabIndex = 23;
            // 
            // runWeekly
            // 
            this.runWeekly.AutoSize = true;
            this.runWeekly.Location = new System.Drawing.Point(44, 105);
            this.runWeekly.Name = "runWeekly";
            this.runWeekly.Size = new System.Drawing.Size(61, 17);
            this.runWeekly.TabIndex = 26;
            this.runWeekly.Text = "Weekly";
            this.runWeekly.UseVisualStyleBackColor = true;
            // 
            // runOnce
            // 
            this.runOnce.AutoSize = true;
            this.runOnce.Checked = true;
            this.runOnce.Location = new System.Drawing.Point(44, 59);
            this.runOnce.Name = "runOnce";
            this.runOnce.Size = new System.Drawing.Size(71, 17);
            this.runOnce.TabIndex = 24;
            this.runOnce.TabStop = true;
            this.runOnce.Text = "One Time";
            this.runOnce.UseVisualStyleBackColor = true;
            // 
            // runDaily
            // 
            this.runDaily.AutoSize = true;
            this.runDaily.Location = new System.Drawing.Point(44, 82);
            this.runDaily.Name = "runDaily";
            this.runDaily.Size = new System.Drawing.Size(48, 17);
            this.runDaily.TabIndex = 25;
            this.runDaily.Text = "Daily";
            this.runDaily.UseVisualStyleBackColor = true;
            // 
            // StartSchedule
            // 
            this.StartSchedule.AutoSize = true;
            this.StartSchedule.Location = new System.Drawing.Point(22, 117);
            this.StartSchedule.Name = "StartSchedule";
            this.StartSchedule.Size = new System.Drawing.Size(137, 17);
            this.StartSchedule.TabIndex = 16;
            this.StartSchedule.Text = "Start/Stop on Schedule";
            this.StartSchedule.UseVisualStyleBackColor = true;
            this.StartSchedule.CheckedChanged += new System.EventHandler(this.StartSchedule_CheckedChanged);
            // 
            // StopAlarmPanel
            // 
            this.StopAlarmPanel.Controls.Add(this.label18);
            this.StopAlarmPanel.Controls.Add(this.textBox5);
            this.StopAlarmPanel.Controls.Add(this.label17);
            this.StopAlarmPanel.Location = new System.Drawing.Point(44, 85);
            this.StopAlarmPanel.Name = "StopAlarmPanel";
            this.StopAlarmPanel.Size = new System.Drawing.Size(148, 26);
            this.StopAlarmPanel.TabIndex = 15;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(84, 5);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(49, 13);
            this.label18.TabIndex = 9;
            this.label18.Text = "minute(s)";
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(56, 2);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(25, 20);
            this.textBox5.TabIndex = 8;
            this.textBox5.Text = "30";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(3, 5);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 13);
            this.label17.TabIndex = 7;
            this.label17.Text = "Stop after";
            // 
            // StartAlarm
            // 
            this.StartAlarm.AutoSize = true;
            this.StartAlarm.Location = new System.Drawing.Point(22, 67);
            this.StartAlarm.Name = "StartAlarm";
            this.StartAlarm.Size = new System.Drawing.Size(110, 17);
            this.StartAlarm.TabIndex = 6;
            this.StartAlarm.Text = "Start on any alarm";
            this.StartAlarm.UseVisualStyleBackColor = true;
            this.StartAlarm.CheckedChanged += new System.EventHandler(this.StartAlarm_CheckedChanged);
            // 
            // StartGalnoNex
            // 
            this.StartGalnoNex.AutoSize = true;
            this.StartGalnoNex.Location = new System.Drawing.Point(22, 44);
            this.StartGalnoNex.Name = "StartGalnoNex";
            this.StartGalnoNex.Size = new System.Drawing.Size(152, 17);
            this.StartGalnoNex.TabIndex = 5;
            this.StartGalnoNex.Text = "Start/Stop with GalnoNex";
            this.StartGalnoNex.UseVisualStyleBackColor = true;
            this.StartGalnoNex.CheckedChanged += new System.EventHandler(this.StartGalnoNex_CheckedChanged);
            // 
            // StartManual
            // 
            this.StartManual.AutoSize = true;
            this.StartManual.Checked = true;
            this.StartManual.Location = new System.Drawing.Point(22, 21);
            this.StartManual.Name = "StartManual";
            this.StartManual.Size = new System.Drawing.Size(115, 17);
            this.StartManual.TabIndex = 4;
            this.StartManual.TabStop = true;
            this.StartManual.Text = "Manually start/stop";
            this.StartManual.UseVisualStyleBackColor = true;
            this.StartManual.CheckedChanged += new System.EventHandler(this.StartManual_CheckedChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(408, 493);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 1;
            this.button3.Text = "Save";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // seriesCheckbox
            // 
            this.seriesCheckbox.AutoSize = true;
            this.seriesCheckbox.Location = new System.Drawing.Point(348, 81);
            this.seriesCheckbox.Name = "seriesCheckbox";
            this.seriesCheckbox.Size = new System.Drawing.Size(95, 17);
            this.seriesCheckbox.TabIndex = 17;
            this.seriesCheckbox.Text = "Name in series";
            this.seriesCheckbox.UseVisualStyleBackColor = true;
            // 
            // NewDataLogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.tabControl1);
            this.Name = "NewDataLogView";
            this.Size = new System.Drawing.Size(487, 519);
            this.tabControl1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.FileGroup.ResumeLayout(false);
            this.FileGroup.PerformLayout();
            this.FileNamePanel.ResumeLayout(false);
            this.FileNamePanel.PerformLayout();
            this.DelimiterPanel.ResumeLayout(false);
            this.DelimiterPanel.PerformLayout();
            this.EndofLinePanel.ResumeLayout(false);
            this.EndofLinePanel.PerformLayout();
            this.DatabaseGroup.ResumeLayout(false);
            this.DatabaseGroup.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.SplitSchedulePanel.ResumeLayout(false);
            this.SplitTimePanel.ResumeLayout(false);
            this.SplitTimePanel.PerformLayout();
            this.SplitSizePanel.ResumeLayout(false);
            this.SplitSizePanel.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.StartSchedPanel.ResumeLayout(false);
            this.StartSchedPanel.PerformLayout();
            this.StopAlarmPanel.ResumeLayout(false);
            this.StopAlarmPanel.PerformLayout();
            this.ResumeLayout(false);

            }

                /// <summary>
                /// CreateNew makes ObjectBuilder create the presenter when the view is built; the
                /// setter links the presenter back to this view before OnLoad uses it.
                /// </summary>
                [CreateNew]
            public NewDataLogViewPresenter Presenter
            {
                set
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
    }
}
