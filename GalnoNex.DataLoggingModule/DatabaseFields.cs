/*
 * An XML column map: each DatabaseField pairs a column name with a wrapper string, both written as
 * attributes. DatabaseFieldList is the list that FieldMap.xml is read into.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalnoNex.DataLoggingModule
{
    [Serializable]
    public class DatabaseField
    {
        public DatabaseField() { }
        public DatabaseField(string f, string w) { this.fieldName = f; this.wrapper = w; }
        [XmlAttribute]
        public string fieldName;
        [XmlAttribute]
        public string wrapper;
    }
    [Serializable]
    public class DatabaseFieldList : List<DatabaseField>
    {
        public DatabaseFieldList() { }
    }
}
