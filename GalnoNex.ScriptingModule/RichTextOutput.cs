/*
 * Lets script output be written to a rich text box from any thread. Write marshals each append
 * onto the box's UI thread, and WriteLine adds a line break before passing the text to Write.
 */
using System;
using ScriptDotNet;
using System.Windows.Forms;


namespace GalnoNex.ScriptingModule
{
    public class RichTextOutput
    {


        private RichTextBox _target;
        private WriteDelegate _write;

        public RichTextOutput(RichTextBox target)
        {
            _target = target;
            _write = new WriteDelegate(DelegateWrite);
        }

        public void Write(string toWrite)
        {
            try
            {
                // Invoke blocks the caller until the append finishes; any failure, such as the box
                // having no handle, is swallowed and the text is dropped.
                _target.Invoke((MethodInvoker)delegate
                {

                    _target.AppendText(toWrite);

                });
            }
            catch { }

        }
        public void WriteLine(string toWrite)
        {
            Write(toWrite + Environment.NewLine);
        }

        public delegate void WriteDelegate(string s);
        public void DelegateWrite(string s)
        {
            return;
        }
        /// <summary>
        /// Clear runs directly rather than through Invoke, so it must be called on the box's UI
        /// thread.
        /// </summary>
        public void Clear()
        {
            _target.Clear();
        }

    }
}
