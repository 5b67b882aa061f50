/*
 * Event data that ScriptRunner hands to its listeners: one object summarises a finished pass, and
 * the other describes a command as its dispatch begins. Both are fixed once built, because every
 * property has a private setter used only by the constructor.
 */
using System;

namespace GalnoNex.ScriptingModule
{
    public class ScriptEndingEventArgs : EventArgs
    {
        private DateTime endDate;
        public DateTime EndDate
        {
            get { return endDate; }
            private set { endDate = value; }
        }

        /// <summary>
        /// Time from the pass's start stamp to the moment the command loop returned.
        /// </summary>
        private TimeSpan runTime;
        public TimeSpan RunTime
        {
            get { return runTime; }
            private set { runTime = value; }
        }

        /// <summary>
        /// Number of commands whose run flag was still unset when the pass finished.
        /// </summary>
        private int commandsThatDidntRun;
        public int CommandsThatDidntRun
        {
            get { return commandsThatDidntRun; }
            private set { commandsThatDidntRun = value; }
        }

        public ScriptEndingEventArgs(DateTime endDate, TimeSpan runTime, int commandsThatDidntRun)
        {
            EndDate = endDate;
            RunTime = runTime;
            CommandsThatDidntRun = commandsThatDidntRun;
        }
    }

    public class ScriptCommandRunningEventArgs : EventArgs
    {
        /// <summary>
        /// Position of the command in the script's command list.
        /// </summary>
        private int commandIndex;
        public int CommandIndex
        {
            get { return commandIndex; }
            private set { commandIndex = value; }
        }

        private ScriptCommand command;
        public ScriptCommand Command
        {
            get { return command; }
            private set { command = value; }
        }

        /// <summary>
        /// Wall-clock time at which dispatch of the command began.
        /// </summary>
        private DateTime runDate;
        public DateTime RunDate
        {
            get { return runDate; }
            private set { runDate = value; }
        }

        public ScriptCommandRunningEventArgs(int commandIndex, ScriptCommand command, DateTime runDate)
        {
            CommandIndex = commandIndex;
            Command = command;
            RunDate = runDate;
        }
    }
}
