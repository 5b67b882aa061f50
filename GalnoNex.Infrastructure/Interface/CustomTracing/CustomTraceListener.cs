/*
 * Sends trace output to an appended log file and, after Show, to a read-only text box in a small
 * window. Write is the single path: under one lock it appends to the file and to an in-memory
 * session copy capped at MaxShown characters. It then hands the text to the box on the UI thread.
 * WriteLine stamps each message with local time before passing it to Write. Show seeds the box
 * from the session copy, so earlier lines appear too.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GalnoNex.Infrastructure.Interface.CustomTracing
{
    /// <summary>Writes the trace to &lt;basePath&gt;\logs\trace.log and, once shown, to a small trace window.</summary>
    public class CustomTraceListener : TraceListener
    {
        /// <summary>
        /// Character cap for both the session copy and the window's text.
        /// </summary>
        private const int MaxShown = 100000;
        private readonly object _sync = new object();
        private readonly StreamWriter _writer;
        private readonly StringBuilder _session = new StringBuilder();
        private Form _form;
        private TextBox _box;

        public CustomTraceListener(string basePath)
        {
            string logs = Path.Combine(basePath, "logs");
            Directory.CreateDirectory(logs);
            // FileShare.ReadWrite lets other processes open the log while it is held. AutoFlush
            // puts each Write on disk at once.
            _writer = new StreamWriter(new FileStream(Path.Combine(logs, "trace.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
        }

        public override void Write(string message)
        {
            TextBox box;
            lock (_sync)
            {
                _writer.Write(message);
                _session.Append(message);
                // Keeps only the newest MaxShown characters; at 100050 characters the first 50 are
                // dropped.
                if (_session.Length > MaxShown) _session.Remove(0, _session.Length - MaxShown);
                // The box is read under the lock, but updated outside it so writers never hold the
                // lock during UI calls.
                box = _box;
            }
            if (box == null || box.IsDisposed) return;
            // Calls from other threads are posted with BeginInvoke, so the writer does not wait
            // for the UI thread.
            if (box.InvokeRequired) box.BeginInvoke((Action)(() => Append(box, message)));
            else Append(box, message);
        }

        public override void WriteLine(string message)
        {
            Write(DateTime.Now.ToString("G") + " " + message + Environment.NewLine);
        }

        /// <summary>Opens the trace window with this session's trace so far.</summary>
        public void Show()
        {
            if (_form != null && !_form.IsDisposed)
            {
                _form.Activate();
                return;
            }
            TextBox box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 8) };
            _form = new Form { Text = "Trace", Size = new Size(640, 320), ShowInTaskbar = false };
            _form.Controls.Add(box);
            // Clearing _box on close makes Write stop touching the closed window.
            _form.FormClosed += (s, e) => _box = null;
            // The session is copied and _box published under one lock, so every message lands
            // either in the copy or via Write, never in neither.
            lock (_sync)
            {
                box.Text = _session.ToString();
                _box = box;
            }
            _form.Show();
        }

        public override void Flush()
        {
            lock (_sync) _writer.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) lock (_sync) _writer.Dispose();
            base.Dispose(disposing);
        }

        private static void Append(TextBox box, string text)
        {
            if (box.IsDisposed) return;
            // Past MaxShown the box keeps only its newest half, so trimming happens now and then
            // rather than on each append.
            if (box.TextLength > MaxShown) box.Text = box.Text.Substring(box.TextLength - MaxShown / 2);
            box.AppendText(text);
        }
    }
}
