/*
 * Runs a script's timed commands against serial-attached devices on a single background thread,
 * repeating the command list for a set number of passes or forever. RunScript opens or appends the
 * CSV log, resets the shared state and starts the thread. Each pass stamps LastStartTime, and
 * RunScriptCommands then walks the commands in order, firing each one once its Time offset in
 * seconds from that stamp has passed. RunCommand resolves the target device and dispatches on the
 * command's method name. StopScript sets a shared cancel flag that every wait loop checks. All
 * events are raised on the worker thread, so UI handlers must marshal back to their own thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace GalnoNex.ScriptingModule
{
    public class ScriptRunner
    {
        #region Events

        public event EventHandler<Infrastructure.Interface.EventArgs<DateTime>> OnScriptStarted;
        public event EventHandler<ScriptEndingEventArgs> OnScriptCompleted;
        /// <summary>
        /// Carries the script's LoopWaitTime in seconds, raised just before the pause between
        /// passes.
        /// </summary>
        public event EventHandler<Infrastructure.Interface.EventArgs<double>> OnWaiting;
        public event EventHandler<Infrastructure.Interface.EventArgs<string>> OnCanceling;

        public event EventHandler<ScriptCommandRunningEventArgs> OnCommandRunning;
        /// <summary>
        /// Carries the time left until the current command is due, which is negative once it is
        /// overdue; it fires on every poll of the command loop, not once per command.
        /// </summary>
        public event EventHandler<Infrastructure.Interface.EventArgs<TimeSpan>> OnNextCommandUpdate;

        #endregion

        /// <summary>
        /// Counts passes still to run and drops by one per pass; -1 or lower means run forever.
        /// </summary>
        private int remainingLoops;
        /// <summary>
        /// Privately gets or sets
        /// </summary>
        public int RemainingLoops
        {
            get { return remainingLoops; }
            private set { remainingLoops = value; }
        }

        private bool isScriptRunning;
        public bool IsScriptRunning
        {
            get { return isScriptRunning; }
            private set { isScriptRunning = value; }
        }

        /// <summary>
        /// Reports whether the system stopwatch uses a high-resolution counter; the constructor
        /// always creates the stopwatch, so the null branch only guards the property itself.
        /// </summary>
        public bool IsHighResolution
        {
            get
            {
                return (Stopwatch == null) ? false : Stopwatch.IsHighResolution;
            }
        }

        /// <summary>
        /// Set by StopScript on the caller's thread and polled by every worker loop; RunScript
        /// clears it before starting.
        /// </summary>
        private bool cancelScript;
        private bool CancelScript
        {
            get { return cancelScript; }
            set { cancelScript = value; }
        }

        /// <summary>
        /// Position in Script.Commands of the next command; it only advances after a command has
        /// been dispatched, so a command that isn't due yet is checked again on the next poll.
        /// </summary>
        private int nextCommandIndex;
        private int NextCommandIndex
        {
            get { return nextCommandIndex; }
            set { nextCommandIndex = value; }
        }

        private bool isCommandRunning;
        private bool IsCommandRunning
        {
            get { return isCommandRunning; }
            set { isCommandRunning = value; }
        }

        /// <summary>
        /// Open CSV log for Poll_Log commands, or null when the script names no log file.
        /// </summary>
        private StreamWriter fileWriter;
        private StreamWriter FileWriter
        {
            get { return fileWriter; }
            set { fileWriter = value; }
        }

        private Stopwatch stopwatch;
        private Stopwatch Stopwatch
        {
            get { return stopwatch; }
            set { stopwatch = value; }
        }

        private Thread scriptRunThread;
        private Thread ScriptRunThread
        {
            get { return scriptRunThread; }
            set { scriptRunThread = value; }
        }

        private Script script;
        private Script Script
        {
            get { return script; }
            set { script = value; }
        }

        /// <summary>
        /// Time base for every command's Time offset during the current pass; it is re-stamped at
        /// the start of each pass.
        /// </summary>
        private DateTime lastStartTime;
        private DateTime LastStartTime
        {
            get { return lastStartTime; }
            set { lastStartTime = value; }
        }

        private Infrastructure.Interface.IProvideDevices deviceProvider;
        private Infrastructure.Interface.IProvideDevices DeviceProvider
        {
            get { return deviceProvider; }
            set { deviceProvider = value; }
        }

        #region Constructors

        public ScriptRunner(Infrastructure.Interface.IProvideDevices deviceProvider)
        {
            // Rejects a missing provider up front, since every command resolves its device through
            // it.
            if (deviceProvider == null)
                throw new NullReferenceException("The device provider is null.");

            Stopwatch = new Stopwatch();
            RemainingLoops = 0;
            IsScriptRunning = false;
            CancelScript = false;
            NextCommandIndex = 0;
            IsCommandRunning = false;
            LastStartTime = DateTime.Now;
            DeviceProvider = deviceProvider;

        }
        #endregion

        public void RunScript(Script script)
        {
            if (script == null)
                throw new ArgumentNullException("The script is null.");

            // A second call while a script is running returns silently and leaves the running
            // script untouched.
            if (IsScriptRunning)
                // no need to have two scripts running
                return;

            // With Loops = 3 the passes run with 3, 2 and 1 remaining, and the loop stops at 0;
            // Loops = 0 becomes -1, and decrementing keeps it at or below -1, so it loops until
            // cancelled.
            RemainingLoops = (script.Loops == 0) ? -1 : script.Loops;
            IsScriptRunning = true;
            CancelScript = false;
            NextCommandIndex = 0;
            this.Script = script;

            string logFileName = script.LogName;

            try
            {
                // create the log
                if (!string.IsNullOrEmpty(logFileName) &&
                    FileWriter == null)
                {
                    // A new file gets the column header; an existing file is appended to without a
                    // second header. A writer that is already open is reused as it is.
                    if (!File.Exists(script.LogName))
                    {
                        FileWriter = new StreamWriter(File.Create(logFileName));

                        // write out the header
                        FileWriter.WriteLine("Identifier,Pressure,Temperature,Volume,Mass,Set Point,Total,Gas,Date,Time");
                        FileWriter.Flush();
                    }
                    else
                        FileWriter = new StreamWriter(logFileName, true);
                }
            }
            catch (Exception wex)
            {
                // Any failure to open the log is rethrown before the worker thread exists, so no
                // pass runs.
                throw new Exception("GalnoNex was unable to create the log file (" + logFileName + ").  Please ensure that the application is run under an account with permission to create files.", wex);
            }

            ScriptRunThread = new Thread(delegate()
            {
                // Runs while passes remain, or forever when the count is negative, and stops once
                // cancel is set.
                while ((RemainingLoops > 0 || RemainingLoops <= -1) &&
                    !CancelScript)
                {

                    // reset the has run property
                    foreach (ScriptCommand command in script.Commands)
                        command.HasRun = false;

                    // Every exit on cancel clears IsScriptRunning before leaving the thread.
                    if (CancelScript)
                    {
                        IsScriptRunning = false;
                        return;
                    }

                    // Re-stamped each pass, so command times restart from zero on every loop.
                    LastStartTime = DateTime.Now;

                    // fire the on script started event
                    if (OnScriptStarted != null)
                        OnScriptStarted(this, new Infrastructure.Interface.EventArgs<DateTime>(LastStartTime));

                    // Blocks until every command has been dispatched or cancel is seen.
                    RunScriptCommands();
                    DateTime endTime = DateTime.Now;

                    // A pass cut short by cancel skips the flush and the completed event.
                    if (CancelScript)
                    {
                        IsScriptRunning = false;
                        return;
                    }

                    // flush the log out
                    try
                    {
                        if (FileWriter != null)
                            FileWriter.Flush();
                    }
                    catch
                    {
                    }

                    // Counts commands whose HasRun flag was not set during this pass; the flags
                    // were cleared at the pass start.
                    int commandsThatDidntRun = 0;
                    foreach (ScriptCommand command in Script.Commands)
                    {
                        if (!command.HasRun)
                            commandsThatDidntRun++;
                    }

                    if (OnScriptCompleted != null)
                        // fire the event
                        OnScriptCompleted(
                            this,
                            new ScriptEndingEventArgs(endTime, endTime - LastStartTime, commandsThatDidntRun));

                    // With infinite looping this goes -1, -2, and so on, which still satisfies the
                    // <= -1 test.
                    RemainingLoops--;

                    if (RemainingLoops > 0 ||
                        RemainingLoops <= -1)
                    {
                        // Rewinds the command list for the next pass.
                        NextCommandIndex = 0;

                        if (script.LoopWaitTime > 0)
                        {
                            if (OnWaiting != null)
                                OnWaiting(this, new Infrastructure.Interface.EventArgs<double>(script.LoopWaitTime));

                            // wait for the specified loop time
                            // find the time of the last command
                            DateTime endCommandTime = LastStartTime.AddSeconds(Script.Commands[Script.Commands.Count - 1].Time);
                            // The restart is measured from the last command's scheduled time, not
                            // from when the pass really ended: start 10:00:00, last command Time
                            // 30 and LoopWaitTime 5 give 10:00:35, and if that moment has already
                            // passed no wait happens.
                            DateTime restartTime = endCommandTime.AddSeconds(script.LoopWaitTime);
                            while (restartTime > DateTime.Now)
                            {
                                // Sleep(0) only yields the rest of the time slice, so the wait
                                // spins and sees cancel almost immediately.
                                Thread.Sleep(0);
                                if (CancelScript)
                                {
                                    IsScriptRunning = false;
                                    return;
                                }
                            }
                        }
                        // The log writer is closed between passes and opened again to append,
                        // so every pass's Poll_Log rows are written.
                        if (FileWriter != null)
                        {
                            FileWriter.Close();
                            FileWriter = new StreamWriter(logFileName, true);
                        }
                        Thread.Sleep(10);
                    }
                }

                // The last pass closes the log, so its file is released and the next run opens its own.
                CloseLog();
                IsScriptRunning = false;
            });
            // Returns at once; the passes run on the new thread.
            ScriptRunThread.Start();
        }

        /// <summary>
        /// Sets the cancel flag, waits for the worker, closes the log, then raises OnCanceling with
        /// an empty message; the event fires even when no script was running.
        /// </summary>
        public void StopScript()
        {
            CancelScript = true;

            // wait until the thread has completed
            if (ScriptRunThread != null)
            {
                // Polls every 100 ms until the worker has ended, sleeping or not.
                while (ScriptRunThread.IsAlive)
                    Thread.Sleep(100);
            }

            CloseLog();

            if (OnCanceling != null)
                OnCanceling(this, new Infrastructure.Interface.EventArgs<string>(""));
        }

        private void CloseLog()
        {
            if (FileWriter != null)
            {
                FileWriter.Close();
                FileWriter = null;
            }
        }

        /// <summary>
        /// Run the commands in the script.
        /// </summary>
        private void RunScriptCommands()
        {
            // Busy loop: it keeps checking the current command until it is due, without sleeping
            // between checks.
            while (NextCommandIndex < Script.Commands.Count)
            {
                ScriptCommand command =
                    Script.Commands[NextCommandIndex];

                if (OnNextCommandUpdate != null)
                {
                    // find out if it's time to not next run, but the time to wait
                    // to run the next command
                    DateTime commandTime = LastStartTime.AddSeconds(command.Time);
                    // With a pass started at 10:00:00, a command with Time 20 and a current time
                    // of 10:00:05, this reports 15 seconds.
                    OnNextCommandUpdate(this, new Infrastructure.Interface.EventArgs<TimeSpan>(commandTime - DateTime.Now));
                }

                // A command that isn't due leaves the index unchanged, so the same command is
                // tested again on the next turn.
                if (IsTimeToRun(command))
                {
                    IsCommandRunning = true;
                    try
                    {
                        RunCommand(command);
                    }
                    catch (Exception ex)
                    {
                        // A command that fails is reported and counts as run; the pass goes on.
                        Trace.WriteLine("Script command " + (NextCommandIndex + 1) + " failed: " + ex.Message);
                        IsCommandRunning = false;
                    }

                    // wait for any command running to finish
                    // because many commands have a "wait until"
                    // type command
                    while (IsCommandRunning)
                    {
                        // Cancel abandons the pass mid-command; the thread then exits through its
                        // own cancel check.
                        if (CancelScript)
                            return;
                        Thread.Sleep(0);
                    }

                    NextCommandIndex++;
                }

                if (CancelScript)
                    return;
            }
        }

        /// <summary>
        /// Determine if the command should be run.
        /// </summary>
        /// <param name="command"></param>
        /// <returns>true if the command should be run, false otherwise.</returns>
        private bool IsTimeToRun(ScriptCommand command)
        {
            // find the time to compare
            DateTime compareTime = LastStartTime.AddSeconds(command.Time);

            // Due once start plus offset is no later than now: a start of 10:00:00 with Time 12.5
            // is due from 10:00:12.5 onward.
            return (compareTime <= DateTime.Now);
        }

        /// <summary>
        /// Run the next command.
        /// </summary>
        private void RunCommand(ScriptCommand command)
        {
            // Marked as run before dispatch, so it counts as run even if the device call throws.
            command.HasRun = true;


            // The index reported is the command's position in the script's command list.
            if (OnCommandRunning != null)
                OnCommandRunning(
                    this,
                    new ScriptCommandRunningEventArgs(
                        NextCommandIndex,
                        command,
                        DateTime.Now));

            IsCommandRunning = false;

            // there are certain commands that run at the
            // Script level that are different from the Device level

            // Device identifiers are formatted like
            //		<DeviceName>@<PortNumber>
            string[] sepIdentifier = command.TargetDeviceIdentifier.Split('@');

            // "MFC1@COM3" splits into "MFC1" and "COM3", and the device is looked up as port 3,
            // name "MFC1". An identifier without '@' or with a non-numeric port makes this line
            // throw, and the command fails.
            DalvaTor.DalvaTor device =
                (DalvaTor.DalvaTor)DeviceProvider.GetDevice(int.Parse(sepIdentifier[1].Replace("COM", "")), sepIdentifier[0]);

            // The cast result is null when the provider has no matching device, so the command
            // fails here with both parts named.
            if (device == null)
                throw new NullReferenceException("The device " + sepIdentifier[0] + " on " + sepIdentifier[1] + " was not found.");

            string methodName = command.MethodName;
            string parameter = command.ParameterString;

            // A method name matching none of these branches changes no device and writes no log,
            // yet still counts as run.
            if (methodName == "ChangeSetPoint")
            {
                // Each device command clears the device's line before sending.
                device.ClearLine();
                // The parameter is parsed as a number using the current culture; text that doesn't
                // parse throws.
                device.ChangeSetPoint(double.Parse(parameter));
                LogScriptCommand(LogSetPointCommand, parameter, device.Name);
            }
            else if (methodName == "ChangeSetPointScale")
            {
                device.ClearLine();
                device.ChangeSetPointScale(double.Parse(parameter));
                LogScriptCommand(LogSetScaleCommand, parameter, device.Name);
            }
            else if (methodName == "Tare")
            {
                device.ClearLine();
                device.Tare();
                LogScriptCommand(LogTareCommand, "", device.Name);
            }
            else if (methodName == "ResetTotal")
            {
                // ResetTotal and SetGasString are sent to the device but not written to
                // script_log.
                device.ClearLine();
                device.ResetTotal();
            }
            else if (methodName == "SetGasString")
            {
                device.ClearLine();
                device.SetGasString(parameter);
            }
            else if (methodName == "Poll_Log")
            {
                // this is almost the same as polling the device from the GUI
                if (FileWriter != null)
                {
                    // Polls the device only when a CSV log is open; without one the command just
                    // records a script_log entry.
                    Infrastructure.Interface.Measurement.MeasurementParameterList pollResults = device.Poll();
                    string dataLine = device.Name;

                    // Writes one field per expected parameter type and leaves it empty when the
                    // poll lacks that type, so the columns stay aligned with the header.
                    foreach (Infrastructure.Interface.Measurement.ParameterType type in DalvaTor.DalvaTor.ExpectedOrder)
                    {
                        if (pollResults == null || pollResults.FindByType(type) == null)
                            dataLine += ",";
                        else
                        {
                            Infrastructure.Interface.Measurement.MeasurementParameter mp = pollResults.FindByType(type);
                            if (mp != null)
                            {
                                dataLine = dataLine + "," + mp.CurrentValue;
                            }
                        }
                    }

                    // The date uses the current culture's short format; the time ends in
                    // hundredths, for example 14:03:27:45.
                    dataLine = dataLine + "," + DateTime.Now.ToString("d") + "," +
                        DateTime.Now.ToString("HH:mm:ss:ff");
                    FileWriter.WriteLine(dataLine);
                    FileWriter.Flush();
                }

                LogScriptCommand(LogLogCommand, "", device.Name);
            }

            IsCommandRunning = false;
        }

        // actions
        private const int LogSetPointCommand = 1;
        /// <summary>
        /// Numeric codes written to script_log in place of the command name.
        /// </summary>
        private const int LogSetScaleCommand = 2;
        private const int LogTareCommand = 3;
        private const int LogLogCommand = 4;
        #region Raw Script File Log Write Out
        /// <summary>
        /// Appends one line per logged command to script_log.txt in the application's startup
        /// folder, opening and closing the file on each call.
        /// </summary>
        private void LogScriptCommand(int commandType, string parameter, string deviceName)
        {
            using (TextWriter tw = new StreamWriter(System.IO.File.Open(Application.StartupPath + @"\script_log.txt", FileMode.Append)))
            {
                // With device MFC1, code 1 and parameter 50 the line is "<ticks> 1 MFC1 1 50";
                // Trim drops the trailing space when the parameter is empty.
                string line = DateTime.Now.Ticks + " 1 " + deviceName + " " + commandType + " " + parameter;
                tw.WriteLine(line.Trim());
            }
        }
        #endregion
    }
}
