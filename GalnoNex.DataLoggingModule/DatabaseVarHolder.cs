/*
 * The connection settings a database log was made with, kept so the edit view can show them
 * again; saved as plain strings with the log in state\database_data_logs.xml.
 */
using System;

namespace GalnoNex.DataLoggingModule
{
    [Serializable]
    public class DatabaseVarHolder
    {
        public DatabaseVarHolder() { }
        public string DatabaseHost { get; set; }
        public string DatabasePort { get; set; }
        public string DatabaseUsername { get; set; }
        public string DatabasePassword { get; set; }
        public string DatabaseDatabase { get; set; }
        public string DatabaseTable { get; set; }
    }
}
