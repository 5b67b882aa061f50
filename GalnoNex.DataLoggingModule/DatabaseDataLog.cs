/*
 * Writes device polls into a database table over ODBC. Each added device becomes a LogDataHolder,
 * and its valid polls arrive as pipe-separated strings. While logging is on, each poll becomes a
 * parameterized INSERT whose columns follow the field map. Logging is started by a holder alarm,
 * for AlarmMinutes, or by the StartStopSchedule timer. It ends at the alarm deadline, on the
 * schedule, or when an insert fails. StartLogging must run before any insert: it opens the
 * connection, creates the table if needed and loads the field map, while StopLogging closes the
 * connection and unbinds the holders that Wire later re-binds.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Data.Odbc;

namespace GalnoNex.DataLoggingModule
{
    [Serializable]
    public class DatabaseDataLog : IDataLog, IListBoxItem, IDisposable
    {
        #region Events
        /// <summary>
        /// Raised with the log's name, StartedLogging at the end of a successful StartLogging and
        /// StoppedLogging from StopLogging; the global scope reaches subscribers across the
        /// application.
        /// </summary>
        [EventPublication("StartedLogging", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> StartedLogging;
        [EventPublication("StoppedLogging", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> StoppedLogging;
        #endregion
        #region Fields and Properties

        LogType _type;
        public LogType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        [XmlIgnore]
        public System.Drawing.Image Icon
        {
            // Assignments are ignored, and the icon is always the database resource.
            set { }
            get { return Properties.Resources.db; }
        }

        System.Drawing.Point _lastLocation = new System.Drawing.Point(0, 0);
        public System.Drawing.Point LastLocation
        {
            get
            {
                return this._lastLocation;
            }
            set
            {
                this._lastLocation = value;
            }
        }


        string _name;
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        public string WorkItemIdentifier
        {
            get
            {
                return _name;
            }
        }

        string _connectionString;
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
            // Opens and closes a test connection first. On any failure a generic exception
            // replaces the original error and the old string is kept. The logging connection is
            // left alone; the next StartLogging opens one with the new string.
            set
            {
                OdbcConnection testConnection = new OdbcConnection(value);
                try
                {
                    testConnection.Open();
                    testConnection.Close();
                }
                catch { throw new Exception("Could not open the database."); }
                _connectionString = value;
            }
        }

        string databaseTable;
        public string DatabaseTable
        {
            get
            {
                return databaseTable;
            }
            set
            {
                databaseTable = value;
            }
        }

        DabaseType databaseType;
        /// <summary>
        /// Picks the table-creation script in StartLogging: MySQL gets MySQLCreate.sql, and every
        /// other value gets SQLCreate.sql.
        /// </summary>
        internal DabaseType DatabaseType
        {
            get
            {
                return databaseType;
            }
            set
            {
                databaseType = value;
            }
        }

        StartStop startStop;
        public StartStop StartStop
        {
            get
            {
                return startStop;
            }
            set
            {
                startStop = value;
            }
        }

        /// <summary>
        /// Length of an alarm-triggered logging window in minutes; DateTime.AddMinutes honours
        /// fractions.
        /// </summary>
        double alarmMinutes;
        public double AlarmMinutes
        {
            get
            {
                return alarmMinutes;
            }
            set
            {
                alarmMinutes = value;
            }
        }

        /// <summary>
        /// Set from the start of StartLogging until StopLogging; hold_ValidPoll inserts only while
        /// it is true and the connection is open.
        /// </summary>
        bool _isLogging = false;
        public bool isLogging
        {
            get
            {
                return _isLogging;
            }
        }

        LogSchedule _startStopSchedule;
        public LogSchedule StartStopSchedule
        {
            get
            {
                return _startStopSchedule;
            }
            // Subscribes to the schedule's start and stop events, so its timer drives StartLogging
            // and StopLogging. The start handler acts only in Schedule mode and when logging is
            // off.
            set
            {
                _startStopSchedule = value;
                this._startStopSchedule.StartLogging += new EventHandler<DataEventArgs<System.Timers.ElapsedEventArgs>>(_startStopSchedule_StartLogging);
                this._startStopSchedule.StopLogging += new EventHandler<DataEventArgs<System.Timers.ElapsedEventArgs>>(_startStopSchedule_StopLogging);
            }
        }

        DatabaseVarHolder _varHolder;
        public DatabaseVarHolder VarHolder
        {
            get
            {
                return _varHolder;
            }
            set
            {
                _varHolder = value;
            }
        }
        
        #endregion
        #region Methods

        /// <summary>
        /// Wraps the device and its requested parameters in a holder that also gets the shared
        /// internal parameter list. Its valid polls always go to hold_ValidPoll. In Event mode its
        /// alarm is bound too, and in Schedule mode every call starts the schedule timer, so
        /// StartStopSchedule must already be set.
        /// </summary>
        public void AddDataSource(IDevice d, ParameterTypeList p)
        {
            LogDataHolder hold = new LogDataHolder(d, p, _internalParams);
            _holders.Add(hold);
            hold.ValidPoll += new EventHandler<DataEventArgs<string>>(hold_ValidPoll);
            if (startStop == StartStop.Event)
            {
                hold.BindAlarm();
                hold.Alarm += new EventHandler<DataEventArgs<MeasurementParameter>>(hold_Alarm);
            }
            if (startStop == StartStop.Schedule) _startStopSchedule.StartTimer();
        }

        /// <summary>
        /// An alarm opens a window only when logging is off. With AlarmMinutes 5 and an alarm at
        /// 10:00, logging runs until the first valid poll at or after 10:05, and alarms during that
        /// window do not extend it.
        /// </summary>
        void hold_Alarm(object sender, DataEventArgs<MeasurementParameter> e)
        {
            if (!isLogging && startStop == StartStop.Event)
            {
                _alarmStopTime = DateTime.Now.AddMinutes(alarmMinutes);
                StartLogging();
            }
        }

        DateTime _alarmStopTime;
        void hold_ValidPoll(object sender, DataEventArgs<string> e)
        {
            if (isLogging && _databaseConnection.State == System.Data.ConnectionState.Open)
            {
                if (startStop == StartStop.Event && DateTime.Now >= _alarmStopTime)
                {
                    this.StopLogging();
                    return;
                }
                // The i-th pipe-separated value goes to the i-th column of _fields, and empty
                // values are left out of both lists. On table T, "Dev1|14.7||" becomes "INSERT
                // INTO T (DeviceName, Pressure)  VALUES( ?, ?) ".
                string[] data = e.Data.Split('|');
                string queryString = "INSERT INTO " + databaseTable + " (";
                string valuesString = "VALUES( ";
                // ODBC binds ? markers by position, so parameters are added in column order and
                // their names serve only as labels.
                _internalCommand.Parameters.Clear();
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i].Length > 0)
                    {
                        queryString += _fields[i].fieldName + ", ";
                        valuesString += "?, ";
                        _internalCommand.Parameters.AddWithValue(_fields[i].fieldName, data[i]);
                    }
                }
                // Removes the trailing comma and space left by the loop before each list is
                // closed.
                queryString = queryString.Substring(0, queryString.Length - 2);
                queryString += ") ";
                valuesString = valuesString.Substring(0, valuesString.Length - 2);
                valuesString += ") ";
                _internalCommand.CommandText = queryString + " " + valuesString;
                try
                {
                    _internalCommand.ExecuteNonQuery();
                }
                catch
                {
                    this.StopLogging();
                }
            }
        }

        /// <summary>
        /// Sets _isLogging once the connection is open and the table is there, and keeps one
        /// connection for the whole session. Exceptions from Open or from the creation script
        /// reach the caller, and logging stays off.
        /// </summary>
        public void StartLogging()
        {
            _databaseConnection = new OdbcConnection(_connectionString);
            _databaseConnection.Open();
            _internalCommand = new OdbcCommand();
            _internalCommand.Connection = _databaseConnection;
            // Probes for the table; any failure here is treated as a missing table and answered
            // with the creation script.
            _internalCommand.CommandText = "SELECT * FROM " + databaseTable;
            try
            {
                _internalCommand.ExecuteNonQuery();
            }
            catch
            {
                if (databaseType == DabaseType.MySQL)
                    _internalCommand.CommandText = System.IO.File.ReadAllText(Application.StartupPath + "\\support files\\database\\MySQLCreate.sql");
                else
                    _internalCommand.CommandText = System.IO.File.ReadAllText(Application.StartupPath + "\\support files\\database\\SQLCreate.sql");
                // The script names its table through the @table_name@ placeholder, which is filled
                // with DatabaseTable.
                _internalCommand.CommandText = _internalCommand.CommandText.Replace("@table_name@", databaseTable);
                _internalCommand.ExecuteNonQuery();
            }

            // FieldMap.xml sets the column order that hold_ValidPoll pairs with poll values. If it
            // cannot be deserialized, a ten-column default is built and written back over the
            // file, so later starts read that default.
            XmlSerializer xmlser = new XmlSerializer(typeof(DatabaseFieldList));
            TextReader tr = new StreamReader(Application.StartupPath + "\\support files\\database\\FieldMap.xml");
            try
            {
                _fields = (DatabaseFieldList)xmlser.Deserialize(tr);
                tr.Close();
            }
            catch
            {
                tr.Close();
                _fields = new DatabaseFieldList();
                // Text columns get a single-quote wrapper and numeric ones an empty wrapper.
                _fields.Add(new DatabaseField("DeviceName", "\'"));
                _fields.Add(new DatabaseField("Pressure", ""));
                _fields.Add(new DatabaseField("Temperature", ""));
                _fields.Add(new DatabaseField("VolumetricFlow", ""));
                _fields.Add(new DatabaseField("MassFlow", ""));
                _fields.Add(new DatabaseField("SetPoint", ""));
                _fields.Add(new DatabaseField("Totalizer", ""));
                _fields.Add(new DatabaseField("Gas", "\'"));
                _fields.Add(new DatabaseField("LogDate", "\'"));
                _fields.Add(new DatabaseField("LogTime", "\'"));
                TextWriter tw = new StreamWriter(Application.StartupPath + "\\support files\\database\\FieldMap.xml");
                xmlser.Serialize(tw, _fields);
                tw.Close();
            }

            _isLogging = true;
            foreach (LogDataHolder hold in _holders)
            {
                hold.Bind();
            }


            if (this.StartedLogging != null)
                this.StartedLogging(this, new DataEventArgs<string>(this._name));
        }
        /// <summary>
        /// Clears the flag first so polls stop inserting, then waits in 10 ms steps while a command
        /// is still executing. After that it closes the connection and unbinds every holder. Any
        /// exception is swallowed, and StoppedLogging is then not raised.
        /// </summary>
        public void StopLogging()
        {
            _isLogging = false;
            try
            {
                if (_databaseConnection != null)
                {
                    while (_databaseConnection.State == System.Data.ConnectionState.Executing)
                    { System.Threading.Thread.Sleep(10); }
                    _databaseConnection.Close();
                }

                foreach (LogDataHolder hold in _holders)
                {
                    hold.Unbind();
                }
                if (this.StoppedLogging != null)
                    this.StoppedLogging(this, new DataEventArgs<string>(this._name));
            }
            catch { }
        }
        /// <summary>
        /// Subscribes to and re-binds every holder, with its alarm in Event mode, and restarts the schedule timer in
        /// Schedule mode, undoing the unbinding done by StopLogging and Dispose.
        /// </summary>
        public void Wire()
        {
            foreach (LogDataHolder hold in _holders)
            {
                hold.ValidPoll += new EventHandler<DataEventArgs<string>>(hold_ValidPoll);
                hold.Bind();
                if (startStop == StartStop.Event)
                {
                    hold.BindAlarm();
                    hold.Alarm += new EventHandler<DataEventArgs<MeasurementParameter>>(hold_Alarm);
                }
            }
            if (startStop == StartStop.Schedule) _startStopSchedule.StartTimer();
        }

        void _startStopSchedule_StopLogging(object sender, DataEventArgs<System.Timers.ElapsedEventArgs> e)
        {
            this.StopLogging();
        }

        void _startStopSchedule_StartLogging(object sender, DataEventArgs<System.Timers.ElapsedEventArgs> e)
        {
            if (!_isLogging && startStop == StartStop.Schedule) this.StartLogging();
        }

        /// <summary>
        /// Unbinds all holders and drops the list, after which GetDataSources returns null.
        /// </summary>
        public void Dispose()
        {
            foreach (LogDataHolder hold in _holders)
            {
                hold.Unbind();
            }
            _holders = null;
        }
        public List<LogDataHolder> GetDataSources()
        {
            return this._holders;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Every holder gets this internal list: DeviceStatus followed by six measured
        /// quantities.
        /// </summary>
        public DatabaseDataLog()
        {
            _internalParams = new ParameterTypeList(new ParameterType[] { ParameterType.DeviceStatus, ParameterType.Pressure, ParameterType.Temperature, 
                ParameterType.VolumetricFlow, ParameterType.MassFlow, ParameterType.Totalizer, ParameterType.SetPoint });
            _holders = new List<LogDataHolder>();
        }
        #endregion

        #region Varibles

        /// <summary>
        /// Neither the connection nor the command is serialized; after deserialization they exist
        /// only once StartLogging has run.
        /// </summary>
        [NonSerialized]
        OdbcConnection _databaseConnection;
        [NonSerialized]
        OdbcCommand _internalCommand;


        ParameterTypeList _internalParams;
        public List<LogDataHolder> _holders;
        /// <summary>
        /// Filled by StartLogging from FieldMap.xml and indexed in hold_ValidPoll by position in
        /// the poll string.
        /// </summary>
        DatabaseFieldList _fields;

        #endregion
    }
}
