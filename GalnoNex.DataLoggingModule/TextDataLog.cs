/*
 * Writes polled instrument rows to a delimited text file and decides when logging runs and when
 * the file rolls over. Each data holder added through AddDataSource or Wire raises ValidPoll, and
 * while logging is on, hold_ValidPoll turns the pipe-separated row into a line using Delimiter and
 * the end-of-line string. StartLogging opens or creates the working file and writes a header, and
 * StopLogging closes it. Both are reached by hand, by the schedule's events in Timed mode, or by
 * holder alarms in Condition mode. SplitFile closes the current file and opens the next one,
 * either when a time-based split falls due on a poll or when a file-size watcher sees the
 * threshold reached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;

namespace GalnoNex.DataLoggingModule
{
    [Serializable]
	public class TextDataLog:Infrastructure.Interface.IDataLog
    {
        #region events
        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("StartedLogging",
            Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global)]
        public event EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<string>> StartedLogging;

        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("StoppedLogging",
            Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global)]
        public event EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<string>> StoppedLogging;
        #endregion
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private Point _lastLocation = new Point(0, 0);

        public Point LastLocation
        {
            get { return _lastLocation; }
            set { _lastLocation = value; }
        }
        private string _filePath;

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        private string _delimiter;

        public string Delimiter
        {
            get { return _delimiter; }
            set { _delimiter = value; }
        }
        private string _eol;
        [XmlIgnore]
        public string EndOfLine
        {
            // Falls back to CRLF and stores it in _eol, so once the header has been written
            // through this getter, hold_ValidPoll's direct read of _eol sees the same line end.
            get 
            {
                if (string.IsNullOrEmpty(_eol))
                    _eol = "\r\n";
                return _eol;
            }
            set { _eol = value; }
        }
        private List<int> _eolCharacters;
        /// <summary>
        /// Mirror filled by the EOLCharacters getter; setting it stores only the list and leaves
        /// the end-of-line string untouched.
        /// </summary>
        public List<int> _EOLCharacters
        {
            get { return _eolCharacters; }
            set { _eolCharacters = value; }
        }
        /// <summary>
        /// Serializable form of the end-of-line string as character codes, so CRLF becomes [13, 10]
        /// and setting [10] makes lines end with a single line feed. The getter reads the field
        /// directly, so it returns an empty list while no end-of-line has been set or defaulted.
        /// </summary>
        public List<int> EOLCharacters
        {
            get 
            {
                List<int> lst = new List<int>();
                if (!(string.IsNullOrEmpty(_eol)))
                {
                    foreach (char c in _eol)
                        lst.Add(c);
                }
                _EOLCharacters = lst;
                return lst;
            }
            set 
            {
                string eol = "";
                foreach (int i in value)
                    eol += (char)i;
                _eol = eol;
            }
        }
        
        private Infrastructure.Interface.SplitType _splitType;

        public Infrastructure.Interface.SplitType SplitType
        {
            get { return _splitType; }
            set { _splitType = value; }
        }
        /// <summary>
        /// Minutes added to the current time after each split when SplitType is Minutes.
        /// </summary>
        private double _splitMinutes;

        public double SplitMinutes
        {
            get { return _splitMinutes; }
            set { _splitMinutes = value; }
        }
        /// <summary>
        /// Split times of day as minutes after midnight, from 0 to 1439, so 90 means 01:30; sorted
        /// in place whenever a DateTime or ScheduleHourly split is scheduled.
        /// </summary>
        private List<int> _splitTimes = new List<int>();

        public List<int> SplitTimes
        {
            get { return _splitTimes; }
            set { _splitTimes = value; }
        }
        private Infrastructure.Interface.StartStop startStop;

        public Infrastructure.Interface.StartStop StartStop
        {
            get { return startStop; }
            set { startStop = value; }
        }
        /// <summary>
        /// How long Condition-mode logging runs after the alarm that started it.
        /// </summary>
        private double alarmMinutes;

        public double AlarmMinutes
        {
            get { return alarmMinutes; }
            set { alarmMinutes = value; }
        }
        private bool _isLogging = false;

        public bool isLogging
        {
            get { return _isLogging; }
        }
        private Infrastructure.Interface.LogSchedule _startStopSchedule;

        public Infrastructure.Interface.LogSchedule StartStopSchedule
        {
            get { return _startStopSchedule; }
            // Subscribes to the assigned schedule's start and stop events, so the value must not
            // be null, and each assignment adds another pair of handlers.
            set 
            { 
                _startStopSchedule = value;
                _startStopSchedule.StartLogging += new EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<System.Timers.ElapsedEventArgs>>(_startStopSchedule_StartLogging);
                _startStopSchedule.StopLogging += new EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<System.Timers.ElapsedEventArgs>>(_startStopSchedule_StopLogging);
            }
        }
        /// <summary>
        /// Next number for series file names; starts at 1 and rises by one per new file, giving
        /// Name_1, Name_2 and so on.
        /// </summary>
        private int cur_series = 1;
        private bool _nameInSeries = false;

        public bool NameInSeries
        {
            get { return _nameInSeries; }
            set { _nameInSeries = value; }
        }
        [XmlIgnore]
        public System.Drawing.Image Icon
        {
            get
            {
                return GalnoNex.DataLoggingModule.Properties.Resources.log1;
            }
            set
            {}
        }

        public string WorkItemIdentifier
        {
            get { return _name; }
        }
        private Infrastructure.Interface.LogType _type;

        public Infrastructure.Interface.LogType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Merges the device's parameter types into the shared column list without duplicates, so
        /// header columns follow first-seen order across all sources. The holder gets both the
        /// device's own list and the shared list. In Condition mode the holder's alarm is bound to
        /// start logging, and in Timed mode the schedule timer is started, which needs
        /// StartStopSchedule set beforehand.
        /// </summary>
        public void AddDataSource(Infrastructure.Interface.IDevice d, Infrastructure.Interface.Measurement.ParameterTypeList p)
        {
            foreach (Infrastructure.Interface.Measurement.ParameterType pt in p)
            {
                if (!_internalParams.Contains(pt))
                    _internalParams.Add(pt);
            }
            Infrastructure.Interface.LogDataHolder hold = new Infrastructure.Interface.LogDataHolder(d, p, _internalParams);
            _holders.Add(hold);
            hold.ValidPoll += new EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<string>>(hold_ValidPoll);
            if (startStop == Infrastructure.Interface.StartStop.Condition)
            {
                hold.BindAlarm();
                hold.Alarm += new EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Infrastructure.Interface.Measurement.MeasurementParameter>>(hold_Alarm);
            }
            if (startStop == Infrastructure.Interface.StartStop.Timed)
                _startStopSchedule.StartTimer();
        }

        /// <summary>
        /// Only an alarm while idle counts: it sets the stop time AlarmMinutes ahead and starts
        /// logging, and alarms during logging do not extend it. With AlarmMinutes 5 and an alarm at
        /// 10:00, logging stops at the first poll at or after 10:05.
        /// </summary>
        void hold_Alarm(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Infrastructure.Interface.Measurement.MeasurementParameter> e)
        {
            if (!isLogging && (startStop == Infrastructure.Interface.StartStop.Condition))
            {
                _alarmStopTime = DateTime.Now.AddMinutes(alarmMinutes);
                StartLogging();
            }
        }

        [NonSerialized]
        FileStream fs = null;
        [NonSerialized]
        TextWriter _fileWriter = null;
        /// <summary>
        /// When the next time-based split falls due; checked at start and on every poll while
        /// logging.
        /// </summary>
        private DateTime _nextSplit;
        private DateTime _alarmStopTime;

        void hold_ValidPoll(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<string> e)
        {
            if (_isLogging)
            {
                // Stopping here nulls the writer, so the poll that crosses the stop time is not
                // written.
                if (startStop == Infrastructure.Interface.StartStop.Condition)
                {
                    if (DateTime.Now >= _alarmStopTime)
                        StopLogging();
                }
                try
                {
                    _workingFile.Refresh();
                    // The size watcher splits files on its own thread, so a row and a split take turns.
                    lock (this)
                    {
                        if (_fileWriter != null)
                        {
                            // Rows arrive pipe-separated, so with a comma delimiter "A|1.5|2.0"
                            // becomes "A,1.5,2.0" plus the line end; flushing after each row puts it
                            // on disk at once.
                            _fileWriter.Write(e.Data.Replace("|", _delimiter) + _eol);
                            _fileWriter.Flush();
                        }
                    }
                }
                catch (Exception ex) { System.Diagnostics.Trace.WriteLine("Unable to log data\r\n" + ex.ToString()); }
                // Time-based splits are checked only when a poll arrives, so a split happens at
                // the first poll after it falls due, unless that poll stopped the log.
                if (_isLogging && (_splitType == Infrastructure.Interface.SplitType.Minutes ||
                    _splitType == Infrastructure.Interface.SplitType.ScheduleHourly ||
                    _splitType == Infrastructure.Interface.SplitType.DateTime) && (_nextSplit <= DateTime.Now))
                    SplitFile();
            }
        }

        /// <summary>
        /// Closes the current writer and stream, ignoring failures such as nothing being open yet,
        /// then opens the next file in FilePath's directory with FilePath's extension. The name is
        /// Name, an underscore, and the series number when NameInSeries is set, otherwise a
        /// yyyy_MM_dd-HH_mm_ss timestamp; with FilePath C:\logs\x.csv and Name Flow the first
        /// series file is C:\logs\Flow_1.csv. It ends by scheduling the next time-based split.
        /// </summary>
        private void SplitFile()
        {
            try
            {
                _fileWriter.Close();
                fs.Close();
            }
            catch { }
            _fileWriter = null;
            FileInfo fi = new FileInfo(_filePath);
            if (_nameInSeries)
            {
                _workingFile = new FileInfo(fi.Directory + @"\" + _name + "_" + cur_series + fi.Extension);
                cur_series++;
            }
            else
                _workingFile = new FileInfo(fi.Directory + @"\" + _name + "_" + DateTime.Now.ToString("yyyy_MM_dd-HH_mm_ss") + fi.Extension);

            fs = new FileStream(_workingFile.FullName, FileMode.Append);
            _fileWriter = new StreamWriter(fs);
            if (_splitType == Infrastructure.Interface.SplitType.Minutes)
                _nextSplit = DateTime.Now.AddMinutes(_splitMinutes);
            else if (_splitType == Infrastructure.Interface.SplitType.DateTime || _splitType == Infrastructure.Interface.SplitType.ScheduleHourly)
            {
                _splitTimes.Sort();
                _nextSplit = FindNextSplit(DateTime.Now);
            }
        }

        /// <summary>
        /// Returns the first sorted split time on ref_dt's day that is later than now, else tries
        /// the next day. With times [360, 1080] at 19:00, neither is later today, so the next call
        /// yields 06:00 tomorrow. The list must hold at least one value, or the recursion never
        /// returns.
        /// </summary>
        private DateTime FindNextSplit(DateTime ref_dt)
        {
            foreach (int i in _splitTimes)
            {
                int hour = i / 60;
                int min = i % 60;
                DateTime split_time = new DateTime(ref_dt.Year, ref_dt.Month, ref_dt.Day, hour, min, 0);
                if (split_time > DateTime.Now)
                    return split_time;
            }
            return FindNextSplit(ref_dt.AddHours(24));
        }

        FileInfo _workingFile = null;
        /// <summary>
        /// Size threshold in bytes used by the watcher when SplitType is Bytes.
        /// </summary>
        long split_bytes = 0;
        [NonSerialized]
        FileSystemWatcher watch;

        /// <summary>
        /// Runs on each size change; once the file reaches Split_Bytes it starts a new file and
        /// points the filter at the new name, since the watcher matches that one file name only.
        /// </summary>
        void watch_Changed(object sender, FileSystemEventArgs e)
        {
            lock (this)
            {
                _workingFile.Refresh();
                if (_workingFile.Length >= split_bytes)
                {
                    SplitFile();
                    watch.EnableRaisingEvents = false;
                    watch.Filter = _workingFile.Name;
                    watch.EnableRaisingEvents = true;
                }
            }
        }

        public long Split_Bytes
        {
            get { return split_bytes; }
            set { split_bytes = value; }
        }

        /// <summary>
        /// Combined parameter types of all holders; its order sets the header columns.
        /// </summary>
        private Infrastructure.Interface.Measurement.ParameterTypeList _internalParams = new Infrastructure.Interface.Measurement.ParameterTypeList();

        /// <summary>
        /// Picks the file first: a new one when none exists yet or series naming is on, so every
        /// start in series mode gets a new numbered file; a new one when a time split is already
        /// due; otherwise the current working file is reopened. In Bytes mode a size watcher is
        /// then set on that file.
        /// </summary>
        public void StartLogging()
        {
            _isLogging = true;
            if (_workingFile == null || NameInSeries)
                SplitFile();
            else if ((_splitType == Infrastructure.Interface.SplitType.Minutes ||
                        _splitType == Infrastructure.Interface.SplitType.ScheduleHourly ||
                        _splitType== Infrastructure.Interface.SplitType.DateTime) && (_nextSplit <= DateTime.Now))
                SplitFile();
            else
            {
                fs = new FileStream(_workingFile.FullName, FileMode.Append);
                _fileWriter = new StreamWriter(fs);
            }
            if (_splitType == Infrastructure.Interface.SplitType.Bytes)
            {
                watch = new FileSystemWatcher();
                watch.Path = _workingFile.Directory.FullName + @"\";
                watch.Filter = _workingFile.Name;
                watch.NotifyFilter = NotifyFilters.Size;
                watch.Changed += new FileSystemEventHandler(watch_Changed);
                watch.EnableRaisingEvents = true;
            }
            // The header is written on every start, reopens included; with Pressure and
            // Temperature and a comma it reads Identifier,Pressure,Temperature,Date,Time followed
            // by the line end.
            string line = "Identifier";
            foreach (Infrastructure.Interface.Measurement.ParameterType p in _internalParams)
            {
                line += _delimiter + Infrastructure.Interface.Measurement.ParameterTypeList.GetDescription(p);
            }
            line += _delimiter + "Date" + _delimiter + "Time" + EndOfLine;
            _fileWriter.Write(line);
            _fileWriter.Flush();
            // Subscribers receive the working file's name, not the log name.
            if (StartedLogging != null)
                StartedLogging(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<string>(_workingFile.Name));
        }

        /// <summary>
        /// Closing the StreamWriter also closes its FileStream, and nulling it makes any later poll
        /// skip writing. The size watcher goes with it; the next start makes a new one.
        /// </summary>
        public void StopLogging()
        {
            _isLogging = false;
            if (watch != null)
                watch.Dispose();
            try
            {
                _fileWriter.Close();
            }
            catch { }
            _fileWriter = null;
            if (StoppedLogging != null)
                StoppedLogging(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<string>(_name));
        }

        /// <summary>
        /// Hooks up holders already in _holders, rebuilding the shared column list and subscribing
        /// to their polls and, in Condition mode, their alarms. Unlike AddDataSource it also calls
        /// Bind on each holder. A holder already added through AddDataSource gets a second
        /// ValidPoll handler here, so each of its rows would be written twice.
        /// </summary>
        public void Wire()
        {
            System.Diagnostics.Trace.WriteLine("Wiring up " + _name);
            foreach (Infrastructure.Interface.LogDataHolder hold in _holders)
            {
                foreach (Infrastructure.Interface.Measurement.ParameterType pt in hold.p)
                {
                    if (!_internalParams.Contains(pt))
                        _internalParams.Add(pt);
                }
                hold.ValidPoll += new EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<string>>(hold_ValidPoll);
                hold.Bind();
                System.Diagnostics.Trace.WriteLine("Binding " + hold);
                if (startStop == Infrastructure.Interface.StartStop.Condition)
                {
                    hold.BindAlarm();
                    hold.Alarm += new EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Infrastructure.Interface.Measurement.MeasurementParameter>>(hold_Alarm);
                }
            }
            if (startStop == Infrastructure.Interface.StartStop.Timed)
                _startStopSchedule.StartTimer();
        }

        /// <summary>
        /// The schedule's stop event always stops logging, whatever the mode.
        /// </summary>
        void _startStopSchedule_StopLogging(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<System.Timers.ElapsedEventArgs> e)
        {
            StopLogging();
        }

        [NonSerialized]
        public List<Infrastructure.Interface.LogDataHolder> _holders = new List<Infrastructure.Interface.LogDataHolder>();
        /// <summary>
        /// Schedule starts are ignored while already logging or outside Timed mode.
        /// </summary>
        void _startStopSchedule_StartLogging(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<System.Timers.ElapsedEventArgs> e)
        {
            if (!_isLogging && startStop == Infrastructure.Interface.StartStop.Timed)
                StartLogging();
        }

        /// <summary>
        /// Stops logging if it is on, then unbinds every holder and drops the list, after which
        /// GetDataSources returns null and AddDataSource or Wire would throw.
        /// </summary>
        public void Dispose()
        {
            if (_isLogging)
                StopLogging();
            foreach (Infrastructure.Interface.LogDataHolder hold in _holders)
            {
                hold.Unbind();
            }
            _holders = null;
        }

        /// <summary>
        /// Returns the live list itself, so changes made by callers affect this log.
        /// </summary>
        public List<Infrastructure.Interface.LogDataHolder> GetDataSources()
        {
            return _holders;
        }
    }
}
