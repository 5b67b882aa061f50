/*
 * Shows a borderless start-up window on its own STA thread with its own message loop, so the main
 * thread can keep loading. The static instance, guarded by a lock, is how SetStatus and CloseForm
 * reach the form from other threads; both marshal onto the splash thread with BeginInvoke once its
 * handle exists. ShowSplashScreen waits up to two seconds for the form to be created, and any
 * failure just means no splash.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GalnoNex.Infrastructure.Shell
{
    /// <summary>
    /// The start-up screen, run on a thread of its own while the shell loads.
    /// </summary>
    public class Splash : Form
    {
        private static Splash instance;
        private static readonly object sync = new object();

        private readonly Label status;
        /// <summary>
        /// Volatile because CloseForm sets it on a different thread from the one that reads it in
        /// OnShown.
        /// </summary>
        private volatile bool closeRequested;

        private Splash(string version)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            Size = new Size(360, 120);

            Label title = new Label();
            title.Text = "GalnoNex " + version;
            title.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
            title.Dock = DockStyle.Fill;
            title.TextAlign = ContentAlignment.MiddleCenter;

            status = new Label();
            status.Text = "Loading...";
            status.Dock = DockStyle.Bottom;
            status.Height = 24;

            Controls.Add(title);
            Controls.Add(status);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // CloseForm may come before the handle exists, when it cannot BeginInvoke; the form
            // then closes as soon as it is shown.
            if (closeRequested)
                Close();
        }

        public static void ShowSplashScreen(string version)
        {
            lock (sync)
            {
                if (instance != null)
                    return;
            }

            ManualResetEvent ready = new ManualResetEvent(false);

            Thread thread = new Thread(delegate()
            {
                Splash form = null;

                try
                {
                    form = new Splash(version);

                    lock (sync)
                        instance = form;

                    ready.Set();
                    Application.Run(form);
                    form.Dispose();
                }
                catch
                {
                    // no splash then
                }
                finally
                {
                    // Cleared only if still this form, since CloseForm may have taken it already.
                    lock (sync)
                        if (instance == form)
                            instance = null;

                    // Set again so a failed start does not hold the caller for the full wait.
                    ready.Set();
                }
            });

            // Background so it cannot keep the process alive; STA as WinForms needs.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            // never wait long for it
            ready.WaitOne(2000);
        }

        public static void SetStatus(string text)
        {
            Splash form;

            lock (sync)
                form = instance;

            if (form == null)
                return;

            try
            {
                // BeginInvoke needs a window handle; before one exists the label is set directly.
                if (form.IsHandleCreated)
                    form.BeginInvoke((MethodInvoker)delegate { form.status.Text = text; });
                else
                    form.status.Text = text;
            }
            catch
            {
                // the splash is going away
            }
        }

        public static void CloseForm()
        {
            Splash form;

            lock (sync)
            {
                // Taken and cleared under the lock so only one caller closes the form.
                form = instance;
                instance = null;
            }

            if (form == null)
                return;

            form.closeRequested = true;

            try
            {
                if (form.IsHandleCreated)
                    form.BeginInvoke((MethodInvoker)form.Close);
            }
            catch
            {
                // already gone
            }
        }
    }
}
