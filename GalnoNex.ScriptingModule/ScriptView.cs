/*
 * Shows Run and Stop buttons above a read-only output box and runs one script from the presenter.
 * A script that isSimpleScript reports as not simple goes to the presenter as evaluation code. Any
 * other script is audited against the "Devices" list in the root work item's state, has its
 * missing devices printed, is repaired if it can be, and is then handed to one ScriptRunner that
 * is created on first use. The runner raises its events on its worker thread, so every line
 * reaches the output box through Print.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.ScriptingModule
{
    public interface IScriptView
    {
    }

    /// <summary>
    /// Runs one script: a command script through ScriptRunner (after a device audit), a code script through the presenter.
    /// </summary>
    [SmartPart]
    public class ScriptView : UserControl, IScriptView, ISmartPartInfoProvider
    {
        private ScriptViewPresenter _presenter;
        private RichTextBox output = new RichTextBox();
        private ScriptRunner runner;

        public ScriptView()
        {
            output.Dock = DockStyle.Fill;
            output.ReadOnly = true;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Top;
            buttons.Height = 32;
            Button run = new Button();
            run.Text = "Run";
            run.Click += delegate { RunScript(); };
            Button stop = new Button();
            stop.Text = "Stop";
            stop.Click += delegate { StopScript(); };
            buttons.Controls.Add(run);
            buttons.Controls.Add(stop);
            Controls.Add(output);
            Controls.Add(buttons);
            Size = new Size(500, 500);
        }

        /// <summary>
        /// The setter gives the presenter a link back to this view. OnLoad, both buttons and
        /// GetSmartPartInfo use _presenter without a null check, so it must be set before the
        /// control loads.
        /// </summary>
        [CreateNew]
        public ScriptViewPresenter Presenter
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
            _presenter.OnViewReady();
        }

        private void RunScript()
        {
            Script script = _presenter.GetScript();
            if (!_presenter.isSimpleScript())
            {
                _presenter.RunScript(script.EvaluationCode, output);
                return;
            }
            // When the "Devices" entry is null, an empty list is audited in its place; an entry of
            // any other type makes the cast throw.
            List<IDevice> devices = (List<IDevice>)_presenter.WorkItem.RootWorkItem.State["Devices"] ?? new List<IDevice>();
            ScriptAuditResult audit = script.AuditScript(devices);
            foreach (ScriptAuditResultDevice failed in audit.FailedDevices)
                Print("Device " + failed.FailedDevice + " was not found" + (string.IsNullOrEmpty(failed.Replacement) ? "." : "; using " + failed.Replacement + "."));
            // A failed audit that cannot be repaired stops here, after the missing devices were
            // printed. A repairable one is repaired in place and then run.
            if (!audit.Success)
            {
                if (!audit.CanBeRepaired)
                    return;
                script.RepairScript(audit);
            }
            // The runner is built once and reused, so each handler is attached only once. The
            // presenter is passed in as the device provider.
            if (runner == null)
            {
                runner = new ScriptRunner(_presenter);
                runner.OnScriptStarted += (s, e) => Print("Script started at " + e.Data.ToString("T"));
                runner.OnCommandRunning += (s, e) => Print(e.RunDate.ToString("T") + " command " + (e.CommandIndex + 1) + ": " + e.Command.MethodName + "(" + e.Command.ParameterString + ") on " + e.Command.TargetDeviceIdentifier);
                runner.OnWaiting += (s, e) => Print("Waiting " + e.Data + " s before the next loop");
                runner.OnScriptCompleted += (s, e) => Print("Script completed at " + e.EndDate.ToString("T") + " in " + e.RunTime + "; " + e.CommandsThatDidntRun + " command(s) did not run");
                runner.OnCanceling += (s, e) => Print("Script cancelled");
            }
            try
            {
                // ScriptRunner.RunScript returns at once; a call made while a script is already
                // running does nothing. A log file that cannot be opened shows up here as a
                // printed message.
                runner.RunScript(script);
            }
            catch (Exception er)
            {
                Print(er.Message);
            }
        }

        private void StopScript()
        {
            // StopScript tests isSimpleScript again at stop time to pick the runner or the
            // presenter. runner.StopScript blocks this UI thread until the worker thread has
            // ended.
            if (_presenter.isSimpleScript())
            {
                if (runner != null) runner.StopScript();
            }
            else
                _presenter.StopScript(ref output);
        }

        private void Print(string text)
        {
            try
            {
                // BeginInvoke queues the append without waiting. Invoke would make the worker wait
                // on a UI thread that StopScript keeps blocked, and neither thread would finish.
                BeginInvoke((MethodInvoker)delegate { output.AppendText(text + Environment.NewLine); });
            }
            catch { }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return _presenter.GetSmartPartInfo(smartPartInfoType);
        }

        protected override void Dispose(bool disposing)
        {
            // Any running script is stopped before the presenter is disposed, and errors from
            // stopping are ignored so that disposal still finishes.
            if (disposing && _presenter != null)
            {
                try
                {
                    StopScript();
                }
                catch { }
                _presenter.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
