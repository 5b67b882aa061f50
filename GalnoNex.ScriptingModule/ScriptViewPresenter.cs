/*
 * Runs user scripts for the view on a background thread, exposing the root work item's device
 * list, a log file, an output box and a shared ScriptInfo to ScriptDotNet. RunScript compiles a
 * Wait helper plus the user text, registers objects on the compiled script, hands everything to
 * the shared ScriptThread holder and starts the thread. StopScript signals cancellation through
 * the same ScriptInfo, then aborts the thread. The loaded Script sits in the work item state under
 * "Script", and devices sit in the root work item state under "Devices".
 */
#region Using Directives

using System;
using GalnoNex.Infrastructure.Interface;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI.SmartParts;
using ScriptDotNet;
using System.Threading;
using System.Globalization;
using GalnoNex.ScriptingModule;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using System.IO;
#endregion

namespace GalnoNex.ScriptingModule
{
    /// <summary>
    /// This class provides the presenter(middle man) for the script view.
    /// </summary>
    public class ScriptViewPresenter : Presenter<IScriptView>, IProvideDevices
    {
        #region Fields
        /// <summary>
        /// Kept between calls so RunScript can refuse a second concurrent run and StopScript can
        /// abort it.
        /// </summary>
        Thread scriptRunThread;
       
        #endregion

        #region Events
        /// <summary>
        /// Gets script info for the script currently loaded.
        /// </summary>
        /// <returns></returns>
        public Script GetScript()
        {
            return (Script)WorkItem.State["Script"];
        }
        /// <summary>
        /// Gets a device object by its identifier.
        /// </summary>
        /// <param name="Identifier"></param>
        /// <returns></returns>
        public IDevice GetDevice(int COMPort, string Identifier)
        {
            List<IDevice> devices = (List<IDevice>)WorkItem.RootWorkItem.State["Devices"];
            foreach (IDevice d in devices)
            {
                // Devices are keyed as identifier, "@COM" and port, so Identifier "A" with COMPort
                // 3 matches "A@COM3". Null is returned when nothing matches.
                if (d.WorkItemIdentifier == Identifier + "@COM" + COMPort) return d;
            }
            return null;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs the script provided.
        /// </summary>
        public void RunScript(string toRun, Control output)
        {
            try
            {
                string toLoad = "";
                string LogPath = "";
                try
                {
                    // no need to have two scripts running
                    if (scriptRunThread != null && scriptRunThread.IsAlive)
                        return;
                    // The thread is created before the holder is configured, but it is started
                    // only at the end, once every holder field is set.
                    scriptRunThread = new Thread(new ThreadStart(holder.RunScript));
                    // Prepended helper script: Wait(n) sleeps in slices of at most 100 and calls
                    // DoEvents after each slice. Wait(250) sleeps 100, 100, then 50.
                    toLoad = "function Wait(n){\r\n                    x = n;\r\n                    while(x > 0)\r\n                    {\r\n                        if(x<100){\r\n                            Sleep(x);\r\n                            x = 0;\r\n                        }\r\n                        else{\r\n                            Sleep(100);\r\n                            x = x - 100;\r\n                        }\r\n                        DoEvents();\r\n                    }\r\n                     }\r\n                    ";
                    LogPath = ((Script)WorkItem.State["Script"]).LogName;
                    // Appending Log.Close() makes the script itself close the log as its final
                    // statement.
                    if (LogPath.Length > 0) toRun += "Log.Close();";
                }
                catch { }
                try
                {
                    ScriptDotNet.Script s = ScriptDotNet.Script.Compile(toLoad + toRun);
                    //set log start
                    StreamWriter LogFile = null;
                    if (LogPath.Length > 0)
                    {
                        // The CSV header is written only when the file is newly created. An
                        // existing file is opened for appending without a header.
                        if (!File.Exists(LogPath))
                        {
                            LogFile = new StreamWriter(File.Create(LogPath));
                            LogFile.WriteLine("Identifier,Pressure,Temperature,Volume,Mass,Set Point,Total,Gas,Date,Time");
                        }
                        else
                        {
                            LogFile = new StreamWriter(LogPath, true);
                        }
                        s.AddObject("Log", LogFile);
                    }
                    holder.log = LogFile;
                    //set log end

                    //set all items used in the script start


                    List<IDevice> devices = (List<IDevice>)WorkItem.RootWorkItem.State["Devices"];
                    foreach (IDevice d in devices)
                    {
                        // Each device is exposed under its identifier with '@' replaced by '_', so
                        // "A@COM3" becomes A_COM3 in the script.
                        s.AddObject(d.WorkItemIdentifier.Replace('@', '_'), d);
                    }
                    // The output control must be a RichTextBox, because it is cast to one here and
                    // in the error handler.
                    s.AddObject("Output", new RichTextOutput((RichTextBox)output));
                    s.AddObject("Info", Info);

                    s.AddType("MessageBox", typeof(System.Windows.Forms.MessageBox));
                    s.AddBuildInObject(typeof(System.Threading.Thread));
                    s.AddBuildInObject(typeof(System.Windows.Forms.Application));
                    // The holder receives the compiled script and the full source. The thread
                    // started below runs holder.RunScript, which uses these fields.
                    holder.script = s;
                    holder.commands = toLoad + toRun;
                    //end
                    holder.exiting = false;
                    // Clears any cancel flag left by a previous StopScript so the new run is not
                    // cancelled at once.
                    Info.Cancel = false;

                    scriptRunThread.Start();
                }
                catch (Exception ex)
                {
                    ((RichTextBox)output).AppendText("Unable to run the script: " + ex.Message + "\r\n");
                }

            }
            catch { }
        }

        /// <summary>
        /// Finds a device in the state.
        /// </summary>
        /// <param name="WI">The WorkItemIdentifier of the device.</param>
        /// <returns>If matching device is found.</returns>
        public IDevice FindDevice(String WI)
        {
            IDeviceList loadedDevices = new IDeviceList((List<IDevice>)WorkItem.RootWorkItem.State["Devices"]);
            return loadedDevices.FindByWorkItemIdentifier(WI);
        }

        /// <summary>
        /// Stops a running script.
        /// </summary>
        public void StopScript(ref RichTextBox output)
        {
            try
            {
                // Cancel is raised before the abort so scripts reading Info can stop on their own.
                Info.Cancel = true;
                if (scriptRunThread.IsAlive)
                {
                    scriptRunThread.Abort();
                    // Polls once a second, appending "Waiting..." to the output, until the aborted
                    // thread has actually ended.
                    while (scriptRunThread.IsAlive)
                    {
                        output.AppendText("Waiting...\r\n");
                        Thread.Sleep(1000);
                    }
                }
                output.AppendText("Stopping script\r\n");
            }
            catch { }
        }

        public bool isSimpleScript()
        {
            // True when the loaded script has at least one entry in its command list.
            if (((Script)WorkItem.State["Script"]).Commands.Count > 0)
                return true;
            else return false;
        }

        public ScriptCommandList GetCommands()
        {
            return ((Script)WorkItem.State["Script"]).Commands;
        }

        #endregion

        internal ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Window hosts get a fixed 500×500 window with the script icon. Any other type is
            // built through its parameterless constructor. Both are titled with the script name.
            if (smartPartInfoType == typeof(WindowSmartPartInfo))
            {
                WindowSmartPartInfo info = new WindowSmartPartInfo();
                info.Width = 500;
                info.Height = 500;
                info.Icon = Properties.Resources.script1;
                info.Title = "Script - " + ((Script)WorkItem.State["Script"]).Name;
                info.Description = "Script - " + ((Script)WorkItem.State["Script"]).Name;
                return info;
            }
            else
            {
                ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
                info.Title = "Script - " + ((Script)WorkItem.State["Script"]).Name;
                info.Description = "Script - " + ((Script)WorkItem.State["Script"]).Name;
                return info;
            }
        }
        /// <summary>
        /// One holder is reused across runs, and RunScript overwrites its fields each time.
        /// </summary>
        ScriptThread holder = new ScriptThread();
        CultureInfo c = new CultureInfo("en-us");
        /// <summary>
        /// Shared with scripts as the "Info" object. Its Cancel flag is how StopScript signals a
        /// running script.
        /// </summary>
        ScriptInfo Info = new ScriptInfo();
    }
}
