/*
 * Hosts each smart part, docked to fill, in a form of its own, and uses the control-to-form map to
 * tie showing, activating and closing together. OnShow builds the form once, applies title, icon,
 * size and box settings, then shows it modally or not. A window ends by user close, by disposal of
 * the smart part elsewhere, or by the workspace; the map entry is removed early so the other
 * handlers see it gone and do not repeat the work.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace GalnoNex.Infrastructure.Shell.CustomWorkspaces
{
    /// <summary>
    /// A workspace that shows each smart part in a form of its own.
    /// </summary>
    public class CustomWindowWorkspace : Workspace<Control, WindowSmartPartInfo>
    {
        /// <summary>
        /// One entry per shown smart part; an entry's presence marks its window as still open to
        /// the handlers below.
        /// </summary>
        private readonly Dictionary<Control, Form> windows = new Dictionary<Control, Form>();

        public CustomWindowWorkspace()
        {
        }

        protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            Form form = GetOrCreateForm(smartPart);

            SetWindowProperties(form, smartPartInfo);

            // Point.Empty leaves the form at its default start position.
            if (smartPartInfo.Location != Point.Empty)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = smartPartInfo.Location;
            }

            // ShowDialog blocks until the form closes.
            if (smartPartInfo.Modal)
                form.ShowDialog();
            else
                form.Show();
        }

        /// <summary>
        /// Gets the form hosting the smart part, creating it on first use.
        /// </summary>
        protected Form GetOrCreateForm(Control smartPart)
        {
            Form form;

            if (windows.TryGetValue(smartPart, out form))
                return form;

            form = new Form();
            smartPart.Dock = DockStyle.Fill;
            form.Controls.Add(smartPart);
            windows.Add(smartPart, form);

            // closed by the user: ask, then drop and dispose the smart part
            form.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                // No entry means OnClose started this close, so the closing event is not raised
                // and cannot cancel it.
                if (!windows.ContainsKey(smartPart))
                    return;

                WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(smartPart);
                RaiseSmartPartClosing(args);
                e.Cancel = args.Cancel;
            };

            form.FormClosed += delegate
            {
                // Remove returns false after OnClose, so the smart part is disposed here only on a
                // user close; its Disposed handler then finds no entry.
                if (windows.Remove(smartPart))
                {
                    Close(smartPart);
                    smartPart.Dispose();
                }
            };

            // disposed elsewhere: close its form
            smartPart.Disposed += delegate
            {
                if (windows.ContainsKey(smartPart))
                    Close(smartPart);
            };

            return form;
        }

        protected void SetWindowProperties(Form form, WindowSmartPartInfo smartPartInfo)
        {
            form.Text = smartPartInfo.Title;

            if (smartPartInfo.Icon != null)
                form.Icon = smartPartInfo.Icon;

            // Zero or negative width or height keeps the current client size on that axis: Width
            // 400, Height 0 keeps the old height.
            form.ClientSize = new Size(smartPartInfo.Width > 0 ? smartPartInfo.Width : form.ClientSize.Width,
                                       smartPartInfo.Height > 0 ? smartPartInfo.Height : form.ClientSize.Height);

            form.ControlBox = smartPartInfo.ControlBox;
            form.MinimizeBox = smartPartInfo.MinimizeBox;
            form.MaximizeBox = smartPartInfo.MaximizeBox;
        }

        protected override void OnClose(Control smartPart)
        {
            Form form;

            if (!windows.TryGetValue(smartPart, out form))
                return;

            // Removed before Close so the FormClosing and FormClosed handlers treat this as a
            // workspace close.
            windows.Remove(smartPart);
            form.Close();
            form.Dispose();
        }

        protected override void OnActivate(Control smartPart)
        {
            Form form;

            if (windows.TryGetValue(smartPart, out form))
            {
                form.Show();
                form.BringToFront();
                form.Activate();
            }
        }
    }
}
