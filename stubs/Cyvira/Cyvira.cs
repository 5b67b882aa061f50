// Stand-in for Cyvira.Infrastructure: only DebugLogger.Log (written to Trace) and
// ExceptionViewer.GlobalExceptionViewer.Show (a message box with the error), the members the program calls.
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Cyvira.Infrastructure
{
    public static class DebugLogger
    {
        public static void Log(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("s") + " " + message);
        }

        public static void Log(string message, Exception exception)
        {
            Log(message + " " + exception);
        }
    }
}

namespace Cyvira.Infrastructure.Exceptions
{
    public class ExceptionViewer
    {
        public static ExceptionViewer GlobalExceptionViewer { get; } = new ExceptionViewer();

        public void Show(string message, Exception exception)
        {
            Trace.WriteLine(message + " " + exception);
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + exception.GetType().Name + ": " + exception.Message,
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
