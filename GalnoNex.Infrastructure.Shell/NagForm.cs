/*
 * A fixed dialog that tells the user when the evaluation licence expires, with an OK button that
 * also answers Enter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoNex.Infrastructure.Shell
{
    /// <summary>
    /// Reminds the user that an evaluation licence is in use.
    /// </summary>
    public class NagForm : Form
    {
        /// <summary>
        /// Must be set before the form loads; OnLoad reads it, and an unset value shows DateTime's
        /// default date.
        /// </summary>
        public DateTime exp;

        private readonly Label message;

        public NagForm()
        {
            Text = "GalnoNex Evaluation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 110);

            message = new Label();
            message.SetBounds(12, 12, 336, 50);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(273, 75, 75, 23);

            Controls.Add(message);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Built in OnLoad rather than the constructor so it uses exp as set after
            // construction.
            message.Text = "This evaluation licence expires on " + exp.ToLongDateString() + ".";
            base.OnLoad(e);
        }
    }
}
