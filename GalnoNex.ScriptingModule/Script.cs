#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using System.Drawing;
using GalnoNex.Infrastructure.Interface;

#endregion

namespace GalnoNex.ScriptingModule
{
    [Serializable]
    public class Script : IListBoxItem
    {
        #region Fields
        private string name;
        private string evaluationCode;
        private int loops;
        private double loopWaitTime;
        private ScriptCommandList commands;
        private Point lastLocation;
        private string logName;
        #endregion

        #region Properties

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string WorkItemIdentifier
        {
            get
            {
                return "Script-" + Name;
            }
        }

        
        public string EvaluationCode
        {
            get { return evaluationCode; }
            set { evaluationCode = value; }
        }

        public int Loops
        {
            get { return loops; }
            set { loops = value; }
        }

        public double LoopWaitTime
        {
            get { return loopWaitTime; }
            set { loopWaitTime = value; }
        }

        public ScriptCommandList Commands
        {
            get { return commands; }
            set { commands = value; }
        }

        [XmlIgnore]
        public Point LastLocation
        {
            get { return lastLocation; }
            set { lastLocation = value; }
        }

        [XmlIgnore]
        public Image Icon
        {
            get
            {
                return Properties.Resources.script;
            }
            set
            { }
        }

        public string LogName
        {
            get { return logName; }
            set { logName = value; }
        }

        #endregion

        #region Constructors

        public Script()
        {
            Commands = new ScriptCommandList();
            Loops = 0;
            LoopWaitTime = 0;
            LastLocation = new Point(0, 0);
            LogName = string.Empty;
        }

        #endregion

        #region Methods

        public ScriptAuditResult AuditScript(List<IDevice> devices)
        {
            ScriptAuditResult result = new ScriptAuditResult();
            IDevice device;
            IEnumerable<IDevice> replacements;

            foreach (ScriptCommand command in Commands)
            {
                //Check for existance of Device.

                device = devices.FirstOrDefault(d => d.WorkItemIdentifier == command.TargetDeviceIdentifier);
                replacements = devices.Where(d => d.WorkItemIdentifier.StartsWith(command.TargetUnitId));

                //If the device doesn't exist...
                if (device == null)
                {
                    //If there is only one possible replacement...
                    if (replacements.Count() == 1)
                        //Offer the replacement.
                        result.AddDevice(command.TargetDeviceIdentifier, replacements.First().WorkItemIdentifier);
                    else
                        //Otherwise, just report the failure.
                        result.AddDevice(command.TargetDeviceIdentifier);
                }
            }

            return result;
        }

        /// <summary>
        /// Repairs the script with regard to a ScriptAuditResult
        /// This does not check for anything, just blindly changes all the devices
        /// in the results as suggested.
        /// </summary>
        /// <param name="result"></param>
        public void RepairScript(ScriptAuditResult result)
        {
            ScriptAuditResultDevice suggestion;
            foreach (ScriptCommand command in Commands)
            {
                suggestion = result.FailedDevices.FirstOrDefault(d => d.FailedDevice == command.TargetDeviceIdentifier);
                if (suggestion != null)
                    command.TargetDeviceIdentifier = suggestion.Replacement;
            }
        }

        #endregion
    }

    /// <summary>
    /// A single command that can be run.
    /// </summary>
    [Serializable]
    public class ScriptCommand
    {
        #region Fields

        private double time;
        private string targetDeviceIdentifier;
        private string functionName;
        private string parameters;
        private ScriptableMethodAttribute methodAttribute;
        private bool hasRun;

        #endregion

        #region Properties

        public double Time
        {
            get { return time; }
            set { time = value; }
        }

        public string TargetDeviceIdentifier
        {
            get { return targetDeviceIdentifier; }
            set { targetDeviceIdentifier = value; }
        }

        public string TargetUnitId
        {
            get
            {
                if (string.IsNullOrEmpty(TargetDeviceIdentifier))
                    return "";
                else
                    return TargetDeviceIdentifier.Substring(0, 1);
            }
        }

        public string MethodName
        {
            get { return functionName; }
            set { functionName = value; }
        }

        public string ParameterString
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        public ScriptableMethodAttribute MethodAttribute
        {
            get { return methodAttribute; }
            set { methodAttribute = value; }
        }

        [XmlIgnore]
        public bool HasRun
        {
            get { return hasRun; }
            set { hasRun = value; }
        }
        #endregion

        #region Constructors

        public ScriptCommand()
        {
            HasRun = false;
        }

        #endregion
    }

    /// <summary>
    /// List class for holding script commands.
    /// </summary>
    [Serializable]
    public class ScriptCommandList : List<ScriptCommand>
    {
        #region Constructors

        public ScriptCommandList()
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents the result of running a script audit.
    /// </summary>
    public class ScriptAuditResult
    {
        #region Fields

        private bool _success;
        private List<ScriptAuditResultDevice> _failedDevices;

        #endregion

        #region Properties

        /// <summary>
        /// Whether the audit was succesful (true) or failed (false).
        /// </summary>
        public bool Success
        {
            get { return _success; }

            private set { _success = value; }
        }

        /// <summary>
        /// List of failed devices from the audit, with replacements.
        /// </summary>
        public List<ScriptAuditResultDevice> FailedDevices
        {
            get { return _failedDevices; }

            private set { _failedDevices = value; }
        }

        public bool CanBeRepaired
        {
            get
            {
                return FailedDevices.All(d => !string.IsNullOrEmpty(d.Replacement));
            }
        }

        #endregion

        #region Constructors

        public ScriptAuditResult()
        {
            //Set default values.
            Success = true;

            FailedDevices = new List<ScriptAuditResultDevice>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a failed device to the result without any replacement.
        /// </summary>
        /// <param name="failedDevice">The device identifier that was missing.</param>
        public void AddDevice(string failedDevice)
        {
            AddDevice(failedDevice, null);
        }

        /// <summary>
        /// Adds a failed device to the result with a possible replacement.
        /// </summary>
        /// <param name="failedDevice">The device identifier that was missing.</param>
        /// <param name="replacement">The device identifier of the suggested replacement.</param>
        public void AddDevice(string failedDevice, string replacement)
        {
            Success = false;
            if (!FailedDevices.Any(d => d.FailedDevice == failedDevice))
                FailedDevices.Add(new ScriptAuditResultDevice(failedDevice, replacement));
        }

        #endregion
    }

    
    /// <summary>
    /// Represents a device found to be an issue while auditing a script.
    /// </summary>
    public class ScriptAuditResultDevice
    {
        #region Fields

        private string _failedDevice;
        private string _replacement;

        #endregion

        #region Properties

        /// <summary>
        /// The device that failed the audit.
        /// </summary>
        public string FailedDevice
        {
            get { return _failedDevice; }

            private set { _failedDevice = value; }
        }

        /// <summary>
        /// The device suggested to replace the failed device.
        /// </summary>
        public string Replacement
        {
            get { return _replacement; }

            private set { _replacement = value; }
        }

        #endregion

        #region Constructors

        public ScriptAuditResultDevice(string failedDevice):this(failedDevice, null) { }

        public ScriptAuditResultDevice(string failedDevice, string replacement)
        {
            FailedDevice = failedDevice;
            Replacement = replacement;
        }

        #endregion
    }
}
