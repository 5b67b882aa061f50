using System;
using System.Collections.Generic;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>A data log fed by device polls (text file, Access or SQL database).</summary>
    public interface IDataLog : IListBoxItem, IDisposable
    {
        LogType Type { get; set; }
        StartStop StartStop { get; set; }
        /// <summary>How long alarm-started logging runs.</summary>
        double AlarmMinutes { get; set; }
        LogSchedule StartStopSchedule { get; set; }
        bool isLogging { get; }
        event EventHandler<DataEventArgs<string>> StartedLogging;
        event EventHandler<DataEventArgs<string>> StoppedLogging;
        void AddDataSource(IDevice d, ParameterTypeList p);
        List<LogDataHolder> GetDataSources();
        void Wire();
        void StartLogging();
        void StopLogging();
    }

    // Some values of these enums go by several names; names for one thing share one value.

    /// <summary>Log kinds: the view's name and the presenter's name for each.</summary>
    public enum LogType
    {
        TextSpaceDelimited = 0, TextFile = TextSpaceDelimited,
        TextDelimited = 1, CommaSeparatedValueFile = TextDelimited,
        AccessDatabase = 2, HybridDatabaseFile = AccessDatabase,
        AccessOldDatabase = 3, HybridDatabaseTable = AccessOldDatabase,
        MySQLDatabase = 4, DatabaseFile = MySQLDatabase,
        SQLDatabase = 5, DatabaseTable = SQLDatabase
    }

    /// <summary>
    /// When a text log rolls over to a new file: never; at a size (Bytes); every SplitMinutes
    /// (Time/Minutes); at the SplitTimes of day (Schedule/DateTime); ScheduleHourly.
    /// </summary>
    public enum SplitType
    {
        DoNotSplit = 0,
        FileSize = 1, Bytes = FileSize,
        Time = 2, Minutes = Time,
        Schedule = 3, DateTime = Schedule,
        ScheduleHourly = 4
    }

    /// <summary>What starts and stops a log: by hand, with GalnoNex, on an alarm, on a schedule.</summary>
    public enum StartStop
    {
        Manual = 0,
        Galnonex = 1, Auto = Galnonex,
        OnAlarm = 2, Condition = OnAlarm, StartOnAlarm = OnAlarm, Event = OnAlarm,
        Schedule = 3, Timed = Schedule, TimedStartStop = Schedule
    }

    public enum SchedRepeat { Once, Daily, Weekly, Monthly }
}
