/*
 * Logs device readings into an Access database over OLE DB, writing one row per valid poll. Each
 * data source becomes a LogDataHolder whose ValidPoll events carry '|'-separated values; these are
 * turned into parameterized INSERT statements with column names taken from a field map.
 * StartLogging creates the file and table if needed, opens the connection, loads the field map and
 * binds the holders; StopLogging closes the connection and unbinds them. StartStop decides what
 * starts logging: a holder's alarm starts it for AlarmMinutes, a LogSchedule starts and stops it,
 * and Auto logs are started by ModuleController after Wire.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;

using GalnoNex.Infrastructure.Interface.Measurement;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using System.Drawing;
using GalnoNex.Infrastructure.Interface;
using System.Xml.Serialization;

namespace GalnoNex.DataLoggingModule
{
    [Serializable()]
    public class HybridDataLog : IDataLog, IListBoxItem, IDisposable
    {
        /// <summary>
        /// Raised with the log's name. ModuleController uses the pair to add and remove a
        /// status-bar label while the log runs.
        /// </summary>
        [EventPublication("StartedLogging", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<String>> StartedLogging;

        [EventPublication("StoppedLogging", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<String>> StoppedLogging;

        private LogType _type;
        public LogType Type { get { return _type; } set { _type = value; } }

        [XmlIgnore]
        public System.Drawing.Image Icon
        {
            // The icon always comes from resources, and any value assigned to it is discarded.
            get { return Properties.Resources.hybrid; }
            set { }
        }

        private Point _lastLocation;
        public Point LastLocation { get { return _lastLocation; } set { _lastLocation = value; } }

        private string _name;
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// The name doubles as the work item identifier, so ModuleController finds this log's work
        /// items by its name.
        /// </summary>
        public string WorkItemIdentifier { get { return _name; } }

        private string _connectionString;
        public string ConnectionString
        {
            get { return _connectionString; }
            // Setting the string also creates a new, unopened connection. StartLogging then
            // replaces it with another one built from the same string.
            set
            {
                _databaseConnection = new OleDbConnection(value);
                _connectionString = value;
            }
        }

        string databaseTable;
        public string DatabaseTable { get { return databaseTable; } set { databaseTable = value; } }

        string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        DabaseType databaseType;
        internal DabaseType DatabaseType
        {
            get { return databaseType; }
            set { databaseType = value; }
        }

        StartStop startStop;
        public StartStop StartStop
        {
            get { return startStop; }
            set { startStop = value; }
        }

        double alarmMinutes;
        public double AlarmMinutes
        {
            get { return alarmMinutes; }
            set { alarmMinutes = value; }
        }

        private bool _isLogging;
        /// <summary>
        /// Set true only at the end of StartLogging, after every setup step has succeeded.
        /// </summary>
        public bool isLogging { get { return _isLogging; } }

        private LogSchedule _startStopSchedule;
        public LogSchedule StartStopSchedule
        {
            get { return _startStopSchedule; }
            // The setter subscribes this log to the schedule's start and stop events, so it must
            // be assigned a non-null schedule before TimedStartStop is used.
            set
            {
                _startStopSchedule = value;
                _startStopSchedule.StartLogging += new EventHandler<DataEventArgs<System.Timers.ElapsedEventArgs>>(_startStopSchedule_StartLogging);
                _startStopSchedule.StopLogging += new EventHandler<DataEventArgs<System.Timers.ElapsedEventArgs>>(_startStopSchedule_StopLogging);
            }
        }

        /// <summary>
        /// Each source gets a holder built with _internalParams. With StartOnAlarm the alarm is
        /// bound at once. With TimedStartStop the schedule timer is started, which needs
        /// StartStopSchedule to be set first.
        /// </summary>
        public void AddDataSource(IDevice d, ParameterTypeList p)
        {
            LogDataHolder holder = new LogDataHolder(d, p, _internalParams);
            _holders.Add(holder);
            holder.ValidPoll += new EventHandler<DataEventArgs<string>>(hold_ValidPoll);

            if (startStop == StartStop.StartOnAlarm)
            {
                holder.BindAlarm();
                holder.Alarm += new EventHandler<DataEventArgs<MeasurementParameter>>(hold_Alarm);
            }
            if (startStop == StartStop.TimedStartStop)
                _startStopSchedule.StartTimer();
        }

        /// <summary>
        /// The parameter types every holder is created with. They are fixed in the constructor.
        /// </summary>
        ParameterTypeList _internalParams;

        /// <summary>
        /// Public, so XmlSerializer saves and restores the holders with the log. GetDataSources
        /// returns this same list, and Dispose sets it to null.
        /// </summary>
        public List<LogDataHolder> _holders;

        /// <summary>
        /// Connection and command are not saved; StartLogging builds them again.
        /// </summary>
        [NonSerialized()]
        OleDbConnection _databaseConnection;

        [NonSerialized()]
        OleDbCommand _internalCommand;

        /// <summary>
        /// Loaded by StartLogging. Entry i names the column for the i-th '|'-separated value of a
        /// poll. While it is null, no row is written.
        /// </summary>
        DatabaseFieldList _fields;

        void hold_ValidPoll(object sender, DataEventArgs<string> e)
        {
            // Polls that arrive while the log is not logging are dropped.
            if (_isLogging)
            {
                // Alarm-started logging ends on the first poll at or after _alarmStopTime, so the
                // stop is only as punctual as the polling. That poll is not written.
                if (startStop == StartStop.StartOnAlarm && DateTime.Now >= _alarmStopTime)
                {
                    StopLogging();
                    return;
                }

                // Empty values are skipped but still use up their index. For example, "Dev1||25.3"
                // with the default map inserts DeviceName and Temperature, and Pressure is left
                // out.
                string[] split = e.Data.Split('|');
                string command = "INSERT INTO " + databaseTable + " (";
                string valuelist = "VALUES( ";
                List<string> values = new List<string>();

                bool hasGas = false;

                for (int i = 0; i < split.Length; i++)
                {
                    if (split[i].Length > 0)
                        if (_fields != null)
                        {
                            command += _fields[i].fieldName + ", ";
                            valuelist += "?, ";
                            values.Add(split[i]);
                            if (_fields[i].fieldName == "Gas") hasGas = true;
                        }
                }

                // When no value went to the Gas column, an empty string literal is added for it,
                // so every row sets Gas.
                if (!hasGas)
                {
                    command += "Gas, ";
                    valuelist += "'', ";
                }

                // Strips the trailing ", " left by the loops. For example, "INSERT INTO T
                // (DeviceName, Gas, " becomes "INSERT INTO T (DeviceName, Gas) ".
                command = command.Substring(0, command.Length - 2);
                command += ") ";
                valuelist = valuelist.Substring(0, valuelist.Length - 2);
                valuelist += ") ";

                try
                {
                    if (_fields != null)
                    {
                        // OLE DB binds ? placeholders by position, so the parameter names play no
                        // part. The values must stay in the same order as the columns built above.
                        OleDbCommand insert = new OleDbCommand(command + " " + valuelist, _databaseConnection);
                        for (int i = 0; i < values.Count; i++)
                            insert.Parameters.AddWithValue("@p" + i, values[i]);
                        insert.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // Any insert failure stops logging, which closes the connection and unbinds
                    // the holders.
                    LogTemp("Unable to log data: " + command + " " + valuelist + "\r\n" + ex.ToString());
                    StopLogging();
                }
            }
        }

        DateTime _alarmStopTime;
        void hold_Alarm(object sender, DataEventArgs<MeasurementParameter> e)
        {
            if (!isLogging)
            {
                // Only the alarm that starts logging sets the stop time. Alarms during a run do
                // not extend it.
                _alarmStopTime = DateTime.Now.AddMinutes(alarmMinutes);
                StartLogging();
            }
        }

        /// <summary>
        /// Setup runs in this order: file, connection, table, field map, then the holders are bound
        /// and StartedLogging is raised. An exception before the end leaves _isLogging false.
        /// </summary>
        public void StartLogging()
        {
            //Check to ensure that the database exists:
            FileInfo fi = new FileInfo(_filePath);
            // A missing database file is created by copying the empty shell.mdb from the program
            // folder to FilePath.
            if (!fi.Exists) File.Copy(System.Windows.Forms.Application.StartupPath + @"\support files\database\shell.mdb", fi.FullName);

            try
            {
                // Replaces the connection made by the ConnectionString setter with a fresh one,
                // which is opened here.
                _databaseConnection = new OleDbConnection(_connectionString);
                _databaseConnection.Open();
            }
            catch (Exception e) { throw new Exception("Unable to open database file " + _connectionString, e); }

            //Due to the way that the data in the table is structured we cannot use DataRows and TableAdapters, so we'll have to just use a command.
            _internalCommand = new OleDbCommand();
            _internalCommand.Connection = _databaseConnection;

            // The SELECT only checks whether the table exists. Any failure is taken to mean it
            // does not.
            _internalCommand.CommandText = "SELECT * FROM " + databaseTable;
            try
            {
                _internalCommand.ExecuteNonQuery();
            }
            catch
            {
                LogTemp("Unable to select all from table");

                // Access.sql is run with its @table_name@ placeholder replaced by the table name.
                // If this fails too, the exception leaves StartLogging.
                _internalCommand.CommandText = File.ReadAllText(System.Windows.Forms.Application.StartupPath + @"\support files\database\Access.sql");
                _internalCommand.CommandText = _internalCommand.CommandText.Replace("@table_name@", databaseTable);
                _internalCommand.ExecuteNonQuery();
            }

            XmlSerializer serializer = new XmlSerializer(typeof(DatabaseFieldList));
            TextReader reader = new StreamReader(System.Windows.Forms.Application.StartupPath + @"\support files\database\FieldMap.xml");
            try
            {
                // If FieldMap.xml cannot be deserialized, the ten default columns below are used
                // and written back to that file, so later starts read them from it.
                _fields = (DatabaseFieldList)serializer.Deserialize(reader);
                reader.Close();
            }
            catch
            {
                LogTemp("Unable to deserialize the fields.");
                reader.Close();

                //Shell fields:
                _fields = new DatabaseFieldList();
                _fields.Add(new DatabaseField("DeviceName", "'"));
                _fields.Add(new DatabaseField("Pressure", ""));
                _fields.Add(new DatabaseField("Temperature", ""));
                _fields.Add(new DatabaseField("VolumetricFlow", ""));
                _fields.Add(new DatabaseField("MassFlow", ""));
                _fields.Add(new DatabaseField("SetPoint", ""));
                _fields.Add(new DatabaseField("Totalizer", ""));
                _fields.Add(new DatabaseField("Gas", "'"));
                _fields.Add(new DatabaseField("LogDate", "'"));
                _fields.Add(new DatabaseField("LogTime", "'"));

                TextWriter writer = new StreamWriter(System.Windows.Forms.Application.StartupPath + @"\support files\database\FieldMap.xml");
                serializer.Serialize(writer, _fields);
                writer.Close();
            }

            _isLogging = true;
            foreach (LogDataHolder hold in _holders)
            {
                hold.Bind();
            }

            if (StartedLogging != null)
                StartedLogging(this, new DataEventArgs<string>(_name));
        }

        public void StopLogging()
        {
            // The flag is cleared first, so polls arriving during shutdown are dropped.
            _isLogging = false;

            if (_databaseConnection != null)
                _databaseConnection.Close();

            foreach (LogDataHolder hold in _holders)
            {
                hold.Unbind();
            }

            if (StoppedLogging != null)
                StoppedLogging(this, new DataEventArgs<string>(_name));
        }

        /// <summary>
        /// Used after a log is loaded from XML, where event subscriptions are not restored. It
        /// attaches the poll and alarm handlers and binds each holder. Run it once per log, because
        /// each call adds another ValidPoll handler and each handler writes the poll.
        /// </summary>
        public void Wire()
        {
            foreach (LogDataHolder hold in _holders)
            {
                hold.ValidPoll += new EventHandler<DataEventArgs<string>>(hold_ValidPoll);
                hold.Bind();

                if (startStop == StartStop.StartOnAlarm)
                {
                    hold.BindAlarm();
                    hold.Alarm += new EventHandler<DataEventArgs<MeasurementParameter>>(hold_Alarm);
                }
            }

            if (startStop == StartStop.TimedStartStop)
                _startStopSchedule.StartTimer();
        }

        /// <summary>
        /// Unwire only unbinds the holders; the handlers stay attached.
        /// </summary>
        public void Unwire()
        {
            foreach (LogDataHolder hold in _holders)
            {
                hold.Unbind();
            }
        }

        void _startStopSchedule_StopLogging(object sender, DataEventArgs<System.Timers.ElapsedEventArgs> e)
        {
            StopLogging();
        }

        void _startStopSchedule_StartLogging(object sender, DataEventArgs<System.Timers.ElapsedEventArgs> e)
        {
            // A scheduled start counts only when the log is idle and still in TimedStartStop mode.
            // The stop handler stops the log in any case.
            if (!_isLogging && startStop == StartStop.TimedStartStop)
                StartLogging();
        }

        public void Dispose()
        {
            // Stops logging if it is running, unbinds the holders and drops the list.
            if (_isLogging)
                StopLogging();
            foreach (LogDataHolder hold in _holders)
            {
                hold.Unbind();
            }
            _holders = null;
        }

        public List<LogDataHolder> GetDataSources()
        {
            return _holders;
        }

        /// <summary>
        /// A public parameterless constructor is what XmlSerializer uses. It sets the fixed
        /// parameter types and an empty holder list for deserialization to fill.
        /// </summary>
        public HybridDataLog()
        {
            _lastLocation = new Point(0, 0);
            _isLogging = false;
            _internalParams = new ParameterTypeList(new ParameterType[] {
                ParameterType.DeviceStatus,
                ParameterType.FlowRate,
                ParameterType.Pressure,
                ParameterType.Temperature,
                ParameterType.Totalizer,
                ParameterType.SetPoint
                });
            _holders = new List<LogDataHolder>();
        }

        private void LogTemp(string toLog)
        {
        }
    }
}
