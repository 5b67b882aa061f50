/*
 * Starts the smart-client shell. Main fixes the culture, hooks unhandled exceptions, and then does
 * one of two things: it installs a license file named by a "-l" argument, or it checks the license
 * and runs the application. During Run the base class calls BeforeShellCreated, which loads
 * settings, tracing, the splash screen and the saved root state. It then calls AfterShellCreated,
 * which registers UI adapters and extension sites, builds the COM port list, stores the license in
 * RootWorkItem.State and shows a nag dialog for evaluation licenses. HandleException is the common
 * sink: it appends to an error log, shows a message and calls Application.Exit.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.IO.Ports;
using System.IO;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

using GalnoNex.Infrastructure.Library;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.UIAdapters.SandDockAdapter;
using GalnoNex.Infrastructure.Interface.UIAdapters.ListBoxAdapter;
using GalnoNex.Infrastructure.Interface.CustomTracing;
using GalnoNex.Infrastructure.Interface.Services;
using GalnoNex.Infrastructure.Interface.Constants;

using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Collections;

namespace GalnoNex.Infrastructure.Shell
{
    class ShellApplication : SmartClientApplication<WorkItem, ShellForm>
    {
       
        [STAThread]
        static void Main(string[] Args)
        {
                RunInReleaseMode(Args);
        }

        private static void RunInReleaseMode(string[] Args)
        {
            try
            {
                // Registered first, so exceptions raised on any thread later on reach
                // HandleException through the filter in AppDomainUnhandledException.
                AppDomain.CurrentDomain.UnhandledException +=
                         new UnhandledExceptionEventHandler(AppDomainUnhandledException);

                Application.SetCompatibleTextRenderingDefault(false);

                // Sets the culture to en-us for the application and the main thread, so formatting
                // here ignores the machine's regional settings; this includes the log timestamps
                // in HandleException.
                Application.CurrentCulture = new CultureInfo("en-us");
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");

                // Check license
                string arg = "";
                // Only the first argument is inspected; with no arguments, arg stays empty and
                // startup goes on to the license check.
                if (Args.Length > 0)
                    arg = Args[0];

                // they typed in a license!
                if (arg.StartsWith("-l"))
                {
                    try
                    {
                        // Strips the switch to get the path, so "-l my.fvl" becomes "my.fvl"; a
                        // relative path resolves against the current directory.
                        string _file = arg.Replace("-l", "").Trim();

                        // A missing file ends the program with a message only, so nothing reaches
                        // the error log.
                        if (!File.Exists(_file))
                        {
                            MessageBox.Show("The selected license does not exist.");
                            return;
                        }

                        // Overwrites any license.fvl already in the startup directory.
                        File.Copy(_file, Application.StartupPath + @"\license.fvl", true);
                        MessageBox.Show("The license was successfully installed.");  
                    }
                    catch (Exception e)
                    {
                        // The original error is kept as the inner exception, which HandleException
                        // writes in its own section.
                        Exception inner = new Exception("Unable to install license.", e);

                        HandleException(inner); 
                    }
                        
                    // Installing a license never starts the shell; the program must be run again
                    // without the switch.
                    return;
                }

                bool success = false;

                try
                {
                    success = LicensingService.CheckLicense();
                }
                catch (Exception e)
                {
                    Exception ex = new Exception("Unable to check license.", e);

                    HandleException(ex);

                    return;
                }

                // A false result ends startup with no message from this method.
                if (!success)
                    return;
                   
                try
                {
                    // Create the application
                    new ShellApplication().Run();
                }
                catch (Exception e)
                {
                    // Catches whatever escapes Run itself; the two overrides below catch their own
                    // errors and route them to HandleException.
                    HandleException(e);
                }
  
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Runs before the shell form exists. Each step has its own try, so a failing step only
        /// shows a message or writes a trace line, and the later steps still run.
        /// </summary>
        protected override void BeforeShellCreated()
        {
            try
            {
                try
                {
                    // ViewTrace, read below, comes from ApplicationSettings after this load.
                    ApplicationSettings.LoadFromFile();
                }
                catch (Exception e)
                {
                    MessageBox.Show("ApplicationSettings.LoadFromFile problem: " + e.ToString());
                }

                try
                {

                    CustomTraceListener traceListener = new CustomTraceListener(Application.StartupPath);

                    Trace.Listeners.Add(traceListener);
                    // Names the second listener, which is the one just added when only the default
                    // listener was already present.
                    Trace.Listeners[1].Name = "Custom";


                    if (ApplicationSettings.StaticSettings.ViewTrace)
                        traceListener.Show();
                }
                catch
                {
                    // Doesn't matter if it doesn't load.
                }

                // Load the splash screen.
                try
                {
                    // base.BeforeShellCreated shares this try, so a splash failure also skips the
                    // base implementation.
                    Splash.ShowSplashScreen(Application.ProductVersion);
                    base.BeforeShellCreated();
                }
                catch (Exception e1)
                {
                    MessageBox.Show("Splash problem: " + e1.ToString());
                }

                // Make a state directory.
                try
                {
                    // The state directory must exist before the file persistence service below is
                    // pointed at it.
                    if (!Directory.Exists(Application.StartupPath + @"\state"))
                        Directory.CreateDirectory(Application.StartupPath + @"\state");
                }
                catch (Exception e1)
                {
                    MessageBox.Show("IO problem: " + e1.ToString());
                }

                // Register a state persistence service.
                try
                {
                    // The service registration and the ID must both be in place before
                    // RootWorkItem.Load below, which reads the saved state through this service
                    // under this ID.
                    IStatePersistenceService statePersistenceService = new FileStatePersistenceService(Application.StartupPath + @"\state");
                    RootWorkItem.Services.Add<IStatePersistenceService>(statePersistenceService);
                    RootWorkItem.ID = "RootWorkItem";
                }
                catch (Exception e1)
                {
                    MessageBox.Show("State persistance problem: " + e1.ToString());
                }

                // Load the root state.
                try
                {
                    // A failure here for any reason is only traced; startup continues with
                    // whatever state the root work item holds.
                    RootWorkItem.Load();
                }
                catch
                {
                    Trace.WriteLine("Unable to load root state.");
                }

            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Runs after the shell form is created, so its menus and strips exist and can be
        /// registered as extension sites. Steps that rethrow land in the outer catch, which calls
        /// HandleException and skips every remaining step.
        /// </summary>
        protected override void AfterShellCreated()
        {
            try
            {
                base.AfterShellCreated();

                // Get the catalog for registering the adapters into it.
                IUIElementAdapterFactoryCatalog _catalog;

                try
                {
                    _catalog = RootWorkItem.Services.Get<IUIElementAdapterFactoryCatalog>();
                }
                catch (Exception e)
                {
                    throw new Exception("Unable to register catalog.", e);
                }

                // Register UI adapters.
                try
                {
                    // The adapter factories must be in the catalog before RegisterSite below,
                    // which looks up an adapter for each site object through this catalog.
                    _catalog.RegisterFactory(new ListBoxAdapterFactory()); // Interface

                    _catalog.RegisterFactory(new SandDockAdapterFactory()); 
                }
                catch (Exception e)
                {
                    throw new Exception("Unable to register factory.", e);
                }

                // Register extension sites.
                try
                {
                    // These string keys are the names any later lookup in UIExtensionSites must
                    // use.
                    RootWorkItem.UIExtensionSites.RegisterSite("MainMenu", Shell.MainMenuStrip);
                    RootWorkItem.UIExtensionSites.RegisterSite("MainStatus", Shell.MainStatusStrip);
                    RootWorkItem.UIExtensionSites.RegisterSite("WindowManager", Shell.WindowManager);
                    RootWorkItem.UIExtensionSites.RegisterSite("ViewMenu", Shell.ViewMenu);
                    RootWorkItem.UIExtensionSites.RegisterSite("MacroMenu", Shell.MacroMenu);
                }
                catch (Exception e)
                {
                    throw new Exception("Unable to register extension sites.", e);
                }

                // Load ports.
                try
                {
                    Splash.SetStatus("Loading ports...");
                    // Ports are processed in sorted string order, for example COM1, COM10, COM2.
                    string[] serialPortList = SerialPort.GetPortNames();
                    Array.Sort(serialPortList);

                    // Descriptions saved in root state are reused, so only ports not yet in the
                    // dictionary trigger a query. When there is no saved entry the cast gives null
                    // and a new dictionary is started.
                    Dictionary<int, string> portNames = (Dictionary<int, string>)RootWorkItem.State["PortNames"];

                    if (portNames == null)
                        portNames = new Dictionary<int, string>();

                    foreach (string portName in serialPortList)
                    {
                        // Names not starting with COM are traced and skipped.
                        if (portName.StartsWith("COM"))
                        {
                            int portNumber = -1;

                            // The text after COM becomes the key, so "COM3" gives 3; a non-numeric
                            // remainder is traced and the port is skipped.
                            if (!int.TryParse(portName.Replace("COM", ""), out portNumber))
                                Trace.WriteLine("Unable to load " + portName);
                            else
                            {
                                string desc = "";

                                Splash.SetStatus("Checking " + portName);

                                // A known port keeps its cached description and skips both the
                                // query and the Add below.
                                if (portNames.ContainsKey(portNumber))
                                    desc = portNames[portNumber];
                                else
                                {
                                    try
                                    {
                                        // Backslashes and single quotes are escaped so the name
                                        // can sit inside the quoted WQL string.
                                        string wqlPortName = portName.Replace("\\", "\\\\").Replace("'", "\\'");
                                        // The LIKE pattern matches Plug and Play devices whose
                                        // name contains "(" plus the port name, followed later by
                                        // ")". For example, "USB Serial Port (COM3)" matches for
                                        // COM3. Only the first match's Name is used.
                                        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_PnPEntity Where Name Like '%(" + wqlPortName + "%)%' "))
                                        using (ManagementObjectCollection results = searcher.Get())
                                        {
                                            foreach (ManagementObject queryObj in results)
                                            {
                                                desc = queryObj["Name"].ToString();
                                                break;
                                            }
                                        }

                                        Splash.SetStatus("Found " + desc);
                                    }
                                    catch
                                    {
                                        // Any failure in the query falls back to the bare port
                                        // name.
                                        desc = portName;
                                    }

                                    // When nothing matched, desc is still empty, so it also falls
                                    // back to the port name.
                                    if (desc == null || desc.Length == 0)
                                        desc = portName;

                                    Trace.WriteLine("Adding " + portNumber + " (" + desc + ")");

                                    portNames.Add(portNumber, desc);
                                }
                            }
                        }
                        else
                            Trace.WriteLine("Ignoring " + portName);
                    }

                    // Written back so the merged list, including any newly found ports, stays in
                    // root state.
                    RootWorkItem.State["PortNames"] = portNames;

                    // An empty list shows a message and calls Application.Exit; this method still
                    // goes on to the steps below.
                    if (portNames.Count == 0)
                    {
                        Trace.WriteLine("No valid ports were found.");
                        MessageBox.Show("No COM ports were found.  GalnoNex can not run without at least one COM port.");
                        Application.Exit();
                    }

                }
                catch (Exception e)
                {
                    Trace.WriteLine("Unable to load ports");
                    HandleException(e);
                }

                // Retrieve License (don't load vis unless available)
                try
                {
                    // Only a non-null license is stored; a null result leaves State["License"] as
                    // it was.
                    InternalLicense _info = LicensingService.RetrieveLicense();

                    if (_info != null)
                        RootWorkItem.State["License"] = _info;
                }
                catch (Exception e)
                {
                    Splash.CloseForm();
                    MessageBox.Show("The license file could not be loaded.");
                    // HandleException calls Application.Exit, but this method still continues to
                    // the splash and nag steps below.
                    HandleException(e);
                }

                // Final loading status.
                Splash.SetStatus("Finalizing load...");

                // Keeps the splash up for one second showing the final status before it is closed.
                Thread.Sleep(1000);

                Splash.CloseForm();

                // check if NAG is required
                try
                {
                    // If State["License"] holds no license, the cast gives null and reading Type
                    // throws; that error is rethrown and ends in HandleException.
                    if (((InternalLicense)RootWorkItem.State["License"]).Type == LicenseType.Evaluation)
                    {
                        NagForm nf = new NagForm();

                        nf.exp = ((InternalLicense)RootWorkItem.State["License"]).Expiration;

                        // Shown modally, so startup waits here until the nag form is closed.
                        nf.ShowDialog();
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("Unable to check license.", e);
                }

            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Ignores thread aborts and any exception whose stack trace contains the serial stream's
        /// comm-event wait loop; every other exception goes to HandleException.
        /// </summary>
        private static void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;

            if (!ex.StackTrace.Contains("System.IO.Ports.SerialStream.EventLoopRunner.WaitForCommEvent") &&
                  ex.GetType() != typeof(ThreadAbortException))
                HandleException(e.ExceptionObject as Exception);

        }

        /// <summary>
        /// Logs ex, tells the user and exits; a null ex returns at once with no log, message or
        /// exit.
        /// </summary>
        private static void HandleException(Exception ex)
        {
            if (ex == null)
            {
                return;
            }

            try
            {
                CultureInfo ci = new CultureInfo("en-us");
                // Appends to logs\error.log under the startup directory, creating the file if
                // needed. Any I/O failure, such as a missing logs directory, is swallowed so the
                // message and exit still happen.
                using (StreamWriter writer = new StreamWriter(File.Open(Application.StartupPath + @"\logs\error.log", FileMode.Append)))
                {
                    // "G" gives the short date and long time pattern of the current culture, which
                    // Main set to en-us.
                    writer.WriteLine("Error at " + DateTime.Now.ToString("G") + "(Version : " + Application.ProductVersion + " )");
                    writer.WriteLine("Source: " + ex.Source);
                    writer.WriteLine("Stack Trace: " + ex.StackTrace);
                    writer.WriteLine("Message: " + ex.Message.ToString(ci));
                    writer.WriteLine("Exception Type: " + ex.GetType().ToString());

                    // Only one level of inner exception is written, and without its type.
                    if (ex.InnerException != null)
                    {
                        writer.WriteLine("*** Inner Exception ***");
                        writer.WriteLine("Source: " + ex.InnerException.Source);
                        writer.WriteLine("Stack Trace: " + ex.InnerException.StackTrace);
                        writer.WriteLine("Message: " + ex.InnerException.Message.ToString(ci));
                        writer.WriteLine("*** End Inner Exception ***");
                    }

                    // Writing an explicit CRLF through WriteLine leaves two blank lines between
                    // entries.
                    writer.WriteLine("\r\n");
                }
            }
            catch
            {
            }

            MessageBox.Show("An unhandled exception occurred, and the application is terminating. For more information, see the error.log file in the GalnoNex logs directory. ", "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Exit returns to the caller, so the code after any HandleException call keeps running
            // until the message loops close.
            Application.Exit();
        }
    }
}
