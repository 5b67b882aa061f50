/*
 * Builds, in code, an editor for one script and turns its fields into a new Script object on save.
 * OnLoad fills the Device and Method combo columns and the object list from the presenter and from
 * the methods marked as scriptable, then copies any target script into the fields. Save reads
 * either the command grid or the code box, depending on which tab is showing, and hands the result
 * to the presenter. Grid cells are read by column position, so the column order set in the
 * constructor must stay as it is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.ScriptingModule
{
    public interface INewScriptView
    {
    }

    /// <summary>
    /// Creates or edits a script: name, loops, loop wait, CSV log, and either code or a grid of timed device commands.
    /// </summary>
    [SmartPart]
    public class NewScriptView : UserControl, INewScriptView, ISmartPartInfoProvider
    {
        private NewScriptViewPresenter _presenter;
        private TextBox nameBox = new TextBox();
        private NumericUpDown loopsBox = new NumericUpDown();
        private NumericUpDown waitBox = new NumericUpDown();
        private TextBox logBox = new TextBox();
        private TabControl tabs = new TabControl();
        private TabPage commandsPage = new TabPage("Commands");
        private DataGridView grid = new DataGridView();
        private DataGridViewComboBoxColumn deviceColumn = new DataGridViewComboBoxColumn();
        private DataGridViewComboBoxColumn methodColumn = new DataGridViewComboBoxColumn();
        private TextBox codeBox = new TextBox();
        private ListBox objectList = new ListBox();
        // The presenter's GetMethods needs a parameterless constructor DalvaTor lacks, so the
        // methods come from DalvaTor's [ScriptableMethod] attributes (one parameter at most: the grid has one).
        private Dictionary<string, ScriptableMethodAttribute> methods = new Dictionary<string, ScriptableMethodAttribute>();

        public NewScriptView()
        {
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 116;
            // Rows sit 27 pixels apart (y 8, 35, 62, 89) inside the 116-pixel panel.
            AddRow(top, "Name", nameBox, 8);
            AddRow(top, "Loops (0 = forever)", loopsBox, 35);
            AddRow(top, "Loop wait (s)", waitBox, 62);
            AddRow(top, "CSV log file", logBox, 89);
            // With this maximum, the (int) cast in save_Click cannot overflow.
            loopsBox.Maximum = int.MaxValue;
            waitBox.Maximum = 1000000;
            waitBox.DecimalPlaces = 1;
            Button browse = new Button();
            browse.Text = "...";
            browse.SetBounds(340, 87, 30, 23);
            browse.Click += new EventHandler(browse_Click);
            top.Controls.Add(browse);

            grid.Dock = DockStyle.Fill;
            // Column order is Time 0, Device 1, Method 2, Parameter 3; save_Click and
            // grid_CellValueChanged index cells by these numbers.
            grid.Columns.Add("Time", "Time (s)");
            deviceColumn.HeaderText = "Device";
            methodColumn.HeaderText = "Method";
            grid.Columns.Add(deviceColumn);
            grid.Columns.Add(methodColumn);
            grid.Columns.Add("Parameter", "Parameter");
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // A combo cell whose value is not among its column's items raises DataError; this
            // handler stops it from being thrown.
            grid.DataError += delegate(object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);
            commandsPage.Controls.Add(grid);

            TabPage codePage = new TabPage("Code");
            codeBox.Multiline = true;
            codeBox.ScrollBars = ScrollBars.Both;
            codeBox.AcceptsReturn = true;
            codeBox.AcceptsTab = true;
            codeBox.Dock = DockStyle.Fill;
            codeBox.Font = new Font(FontFamily.GenericMonospace, 9);
            objectList.Dock = DockStyle.Right;
            objectList.Width = 150;
            objectList.DoubleClick += delegate
            {
                // Items read "value (key)", so the first space-split word is inserted at the
                // caret, replacing any selection: "pump1 (Main)" inserts "pump1".
                if (objectList.SelectedItem != null) codeBox.SelectedText = ((string)objectList.SelectedItem).Split(' ')[0];
            };
            codePage.Controls.Add(codeBox);
            codePage.Controls.Add(objectList);
            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add(commandsPage);
            tabs.TabPages.Add(codePage);

            FlowLayoutPanel bottom = new FlowLayoutPanel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 32;
            // Right-to-left flow puts Cancel, added first, at the far right with Save to its left.
            bottom.FlowDirection = FlowDirection.RightToLeft;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Click += delegate { _presenter.OnCloseView(); };
            Button save = new Button();
            save.Text = "Save";
            save.Click += new EventHandler(save_Click);
            bottom.Controls.Add(cancel);
            bottom.Controls.Add(save);

            // Docking lays out from the last-added control back, so top and bottom are placed
            // first and the Fill-docked tabs take the space left between them.
            Controls.Add(tabs);
            Controls.Add(bottom);
            Controls.Add(top);
            Size = new Size(500, 500);
        }

        /// <summary>
        /// The label drops 3 pixels to line up with the box's text.
        /// </summary>
        private static void AddRow(Panel panel, string label, Control box, int y)
        {
            Label l = new Label();
            l.Text = label;
            l.SetBounds(8, y + 3, 120, 20);
            box.SetBounds(130, y, 200, 23);
            panel.Controls.Add(l);
            panel.Controls.Add(box);
        }

        /// <summary>
        /// ObjectBuilder supplies a fresh presenter here; the setter links it back to this view
        /// before OnLoad uses it.
        /// </summary>
        [CreateNew]
        public NewScriptViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only methods with the attribute and at most one parameter are offered; among
            // overloads, the first one found keeps the name.
            foreach (MethodInfo mi in typeof(DalvaTor.DalvaTor).GetMethods())
            {
                ScriptableMethodAttribute attribute = (ScriptableMethodAttribute)Attribute.GetCustomAttribute(mi, typeof(ScriptableMethodAttribute));
                if (attribute != null && mi.GetParameters().Length <= 1 && !methods.ContainsKey(mi.Name))
                {
                    methods.Add(mi.Name, attribute);
                    methodColumn.Items.Add(mi.Name);
                }
            }
            // When no devices are provided, neither the device column nor the object list is
            // filled.
            if (_presenter.GetDevices() != null)
            {
                foreach (IDevice device in _presenter.GetDevices())
                    deviceColumn.Items.Add(device.WorkItemIdentifier);
                foreach (KeyValuePair<string, string> registered in _presenter.GetRegisteredObjects())
                    objectList.Items.Add(registered.Value + " (" + registered.Key + ")");
            }
            Script target = _presenter.GetTargetScript();
            if (target != null)
            {
                nameBox.Text = target.Name;
                loopsBox.Value = target.Loops;
                waitBox.Value = (decimal)target.LoopWaitTime;
                logBox.Text = target.LogName;
                codeBox.Text = target.EvaluationCode;
                foreach (ScriptCommand command in target.Commands)
                {
                    // Stored devices or methods not currently offered are added to the combo
                    // items, so the row keeps its values instead of raising DataError.
                    if (!deviceColumn.Items.Contains(command.TargetDeviceIdentifier)) deviceColumn.Items.Add(command.TargetDeviceIdentifier);
                    if (!methodColumn.Items.Contains(command.MethodName)) methodColumn.Items.Add(command.MethodName);
                    grid.Rows.Add(command.Time.ToString(), command.TargetDeviceIdentifier, command.MethodName, command.ParameterString);
                }
                // A script with no commands opens on the Code tab, which save_Click then treats as
                // code.
                if (target.Commands.Count == 0) tabs.SelectedIndex = 1;
            }
            _presenter.OnViewReady();
        }

        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ScriptableMethodAttribute attribute;
            // Row -1 is the header. Choosing a known method puts its parameter descriptions on
            // that row's Parameter cell as a tooltip, e.g. {"speed", "unit"} shows "speed, unit";
            // null gives an empty tip.
            if (e.RowIndex >= 0 && e.ColumnIndex == methodColumn.Index && methods.TryGetValue(Convert.ToString(grid[e.ColumnIndex, e.RowIndex].Value), out attribute))
                grid[3, e.RowIndex].ToolTipText = attribute.ParameterDesc == null ? "" : string.Join(", ", attribute.ParameterDesc);
        }

        private void browse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                // The save dialog allows naming a log file that does not exist yet, and picking an
                // existing one raises no overwrite question.
                dialog.OverwritePrompt = false;
                dialog.FileName = logBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK) logBox.Text = dialog.FileName;
            }
        }

        private void save_Click(object sender, EventArgs e)
        {
            // Whitespace-only names count as empty; the name is stored trimmed.
            if (nameBox.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter a name for the script.");
                return;
            }
            Script script = new Script();
            script.Name = nameBox.Text.Trim();
            script.Loops = (int)loopsBox.Value;
            script.LoopWaitTime = (double)waitBox.Value;
            script.LogName = logBox.Text.Trim();
            // Only the visible tab is saved: with Commands showing the code box is dropped,
            // otherwise the grid is.
            if (tabs.SelectedTab == commandsPage)
            {
                List<ScriptCommand> commands = new List<ScriptCommand>();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    string device = row.Cells[1].Value as string;
                    string method = row.Cells[2].Value as string;
                    double time;
                    // The blank new-row and rows missing a device or method are skipped silently;
                    // they don't stop the save.
                    if (row.IsNewRow || string.IsNullOrEmpty(device) || string.IsNullOrEmpty(method)) continue;
                    // Time is parsed with the current culture and must be non-negative; the
                    // message gives a 1-based row number and nothing is saved.
                    if (!double.TryParse(Convert.ToString(row.Cells[0].Value), out time) || time < 0)
                    {
                        MessageBox.Show("Row " + (row.Index + 1) + ": the time must be a number of seconds.");
                        return;
                    }
                    ScriptCommand command = new ScriptCommand();
                    command.Time = time;
                    command.TargetDeviceIdentifier = device;
                    command.MethodName = method;
                    command.ParameterString = Convert.ToString(row.Cells[3].Value);
                    ScriptableMethodAttribute attribute;
                    // Left null when the method is not among those found in OnLoad, e.g. one kept
                    // from a loaded script.
                    if (methods.TryGetValue(method, out attribute)) command.MethodAttribute = attribute;
                    commands.Add(command);
                }
                // OrderBy is stable, so times 5, 0, 5 become 0, 5, 5 with the two 5s in grid
                // order.
                script.Commands.AddRange(commands.OrderBy(c => c.Time));
            }
            else
                script.EvaluationCode = codeBox.Text;
            _presenter.SaveScript(script, null);
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return _presenter.GetSmartPartInfo(smartPartInfoType);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the presenter along with the view on an explicit Dispose.
            if (disposing && _presenter != null)
                _presenter.Dispose();
            base.Dispose(disposing);
        }
    }
}
