using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>
    /// One source of a data log: a device and the types to log from it. Each valid poll of the
    /// device becomes one '|'-joined row: device name, one field per type of the log's shared
    /// column list (blank when not requested or not measured), date ("d"), time ("HH:mm:ss:ff").
    /// </summary>
    [Serializable]
    public class LogDataHolder
    {
        [field: NonSerialized]
        public event EventHandler<DataEventArgs<string>> ValidPoll;
        [field: NonSerialized]
        public event EventHandler<DataEventArgs<MeasurementParameter>> Alarm;

        [NonSerialized]
        private IDevice _device;
        [NonSerialized]
        private bool _bound, _alarmBound;

        public LogDataHolder() { }

        /// <summary>Binds to the device's polls at once. sharedColumns is read at each poll.</summary>
        public LogDataHolder(IDevice device, ParameterTypeList p, ParameterTypeList sharedColumns)
        {
            this.p = p;
            Columns = sharedColumns;
            Device = device;
            Bind();
        }

        /// <summary>The types requested from this source.</summary>
        public ParameterTypeList p { get; set; }
        /// <summary>The log's column list shared by all its sources.</summary>
        public ParameterTypeList Columns { get; set; }
        /// <summary>The device's WorkItemIdentifier, kept to find the device again after a reload.</summary>
        public string DeviceWorkItem { get; set; }

        [XmlIgnore]
        public IDevice Device
        {
            get { return _device; }
            set
            {
                if (_device == value)
                    return;
                bool bound = _bound, alarmBound = _alarmBound;
                Unbind();
                _device = value;
                if (value != null)
                    DeviceWorkItem = value.WorkItemIdentifier;
                if (bound) Bind();
                if (alarmBound) BindAlarm();
            }
        }

        public void Bind()
        {
            _bound = true;
            if (_device == null)
                return;
            _device.ValidPoll -= Device_ValidPoll;
            _device.ValidPoll += Device_ValidPoll;
        }

        public void BindAlarm()
        {
            _alarmBound = true;
            if (_device == null)
                return;
            _device.Alarm -= Device_Alarm;
            _device.Alarm += Device_Alarm;
        }

        public void Unbind()
        {
            _bound = _alarmBound = false;
            if (_device == null)
                return;
            _device.ValidPoll -= Device_ValidPoll;
            _device.Alarm -= Device_Alarm;
        }

        /// <summary>The requested types as the log window lists them, e.g. "Pressure,Gas,Date,Time".</summary>
        public string ParamaeterListString()
        {
            List<string> names = new List<string>();
            if (p != null)
                foreach (ParameterType t in p)
                    names.Add(ParameterTypeList.GetDescription(t));
            names.Add("Date");
            names.Add("Time");
            return string.Join(",", names.ToArray());
        }

        public override string ToString()
        {
            return DeviceWorkItem + " (" + ParamaeterListString() + ")";
        }

        private void Device_ValidPoll(object sender, DataEventArgs<MeasurementParameterList> e)
        {
            EventHandler<DataEventArgs<string>> handler = ValidPoll;
            if (handler == null)
                return;
            IDevice device = _device;
            StringBuilder row = new StringBuilder(device != null ? device.Name : DeviceWorkItem);
            ParameterTypeList columns = Columns ?? p ?? new ParameterTypeList();
            foreach (ParameterType t in columns.ToArray())
            {
                row.Append('|');
                MeasurementParameter m = (p != null && p.Contains(t) && e.Data != null) ? e.Data.FindByType(t) : null;
                if (m != null)
                    row.Append(m.CurrentValue);
            }
            DateTime now = DateTime.Now;
            row.Append('|').Append(now.ToString("d")).Append('|').Append(now.ToString("HH:mm:ss:ff"));
            handler(this, new DataEventArgs<string>(row.ToString()));
        }

        private void Device_Alarm(object sender, DataEventArgs<MeasurementParameter> e)
        {
            EventHandler<DataEventArgs<MeasurementParameter>> handler = Alarm;
            if (handler != null)
                handler(this, e);
        }
    }
}
