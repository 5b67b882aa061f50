/*
 * Saves a root state holding a port-name map and a full licence valid for one year into a "state"
 * folder beside the test assembly, then runs ShellApplication on its own STA thread. It polls
 * until a visible ShellForm shows up among the root work item's items. Tests reach the form
 * through OnUi, which marshals calls onto that thread and rethrows the delegate's own exception.
 * Restart and Dispose close the form on its thread and wait for the thread to end. ShellCollection
 * makes xUnit share one instance across the "Shell" collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using GalnoNex.Infrastructure.Interface.Services;
using GalnoNex.Infrastructure.Interface.ViewItems;
using GalnoNex.Infrastructure.Shell;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Xunit;

namespace GalnoNex.Tests
{
    /// <summary>
    /// Starts the shell once for the tests, behind the licence check: as Main does after it, with
    /// new ShellApplication().Run(), from the root state a licensed run leaves (its licence and remembered port).
    /// </summary>
    public sealed class ShellFixture : IDisposable
    {
        public static readonly string ProgramFolder = Path.GetDirectoryName(typeof(ShellFixture).Assembly.Location);
        public const int Port = 3;

        private Thread ui;
        internal ShellApplication App { get; private set; }
        public ShellForm Shell { get; private set; }
        public WorkItem Root => App.RootWorkItem;
        public Instrument Instrument { get; }

        public ShellFixture()
        {
            // Created before the shell starts and disposed only in Dispose, after the shell's
            // thread has been joined.
            Instrument = new Instrument(Port, "A:MC,B:M");
            var state = new State("RootWorkItem");
            // Port 3 gives the entry {3, "COM3"}.
            state["PortNames"] = new Dictionary<int, string> { { Port, "COM" + Port } };
            state["License"] = new InternalLicense { Type = LicenseType.Full, Expiration = DateTime.Now.AddYears(1) };
            // Saved before Start, so the file is on disk when the shell starts.
            new FileStatePersistenceService(Path.Combine(ProgramFolder, "state")).Save(state);
            Start();
        }

        private void Start()
        {
            // App is assigned inside the thread, so the probe below needs null-conditionals while
            // App is still null.
            ui = new Thread(() => { App = new ShellApplication(); App.Run(); });
            // Windows Forms needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the test process alive if the shell outlives the
            // join timeout.
            ui.IsBackground = true;
            ui.Start();
            // The probe returns null until the form is visible, and Wait keeps polling for up to
            // 90 s.
            Shell = Wait(() => App?.RootWorkItem?.Items.Select(i => i.Value).OfType<ShellForm>().FirstOrDefault(s => s.Visible), 90);
        }

        /// <summary>Closes the shell and starts it again, as a user restarts the program.</summary>
        public void Restart()
        {
            OnUi(() => Shell.Close());
            // Waits at most 30 s, and the result is ignored.
            ui.Join(30000);
            // Clears the static device list so the next run does not start with the closed shell's
            // devices.
            ViewItemFactory.Factory.Devices.Clear();
            Start();
        }

        /// <summary>Runs f on the shell's thread.</summary>
        public T OnUi<T>(Func<T> f)
        {
            // Invoke wraps the delegate's exception in TargetInvocationException. Capture rethrows
            // the inner one with its stack, and the bare throw only satisfies the compiler.
            try { return (T)Shell.Invoke(f); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>
        /// Wraps the action in a Func that returns 0, so both overloads share one marshalling path.
        /// </summary>
        public void OnUi(Action a) => OnUi(() => { a(); return 0; });

        /// <summary>Every control below root.</summary>
        public static List<Control> All(Control root)
        {
            List<Control> all = new List<Control>();
            // Depth-first walk on an explicit stack, and root itself is left out. For root
            // containing A, and A containing B, the result is [A, B].
            for (var stack = new Stack<Control>(new[] { root }); stack.Count > 0;)
                foreach (Control c in stack.Pop().Controls) { all.Add(c); stack.Push(c); }
            return all;
        }

        public static T Wait<T>(Func<T> probe, int seconds) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // Polls every 100 ms. The probe runs before the deadline check, so a late success is
            // still returned.
            for (; ; Thread.Sleep(100))
            {
                T value = null;
                // An InvalidOperationException from the probe counts as not ready yet.
                try { value = probe(); } catch (InvalidOperationException) { }
                if (value != null) return value;
                if (DateTime.Now > end) throw new TimeoutException("Gave up waiting after " + seconds + " s.");
            }
        }

        public void Dispose()
        {
            OnUi(() => Shell.Close());
            ui.Join(30000);
            Instrument.Dispose();
        }
    }

    [CollectionDefinition("Shell")]
    public class ShellCollection : ICollectionFixture<ShellFixture> { }
}
