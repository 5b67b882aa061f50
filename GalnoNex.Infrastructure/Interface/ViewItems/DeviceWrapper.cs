/*
 * Wraps a device so it can be a list entry and be saved. Public read-write properties such as the
 * identifier, COM port, baud rate, name and last location are written by XML serialization; the
 * live device and its icon are not. Assigning InternalDevice moves the ValidPoll subscription to
 * the new device, puts a saved name on it, and takes the identifier and port from it when none are
 * saved. Each valid poll is raised again as OnPollCompleted, with the wrapper as sender.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using GalnoNex.Infrastructure.Device.DeviceBase;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.Infrastructure.Interface.ViewItems
{
    /// <summary>
    /// The device list's entry: keeps DeviceIdentifier, COMPort and BaudRate across runs and holds
    /// the live device, when connected, as InternalDevice. Its valid polls come out as OnPollCompleted.
    /// </summary>
    [Serializable]
    public class DeviceWrapper : IListBoxItem
    {
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing field, so subscribers are
        /// left out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<EventArgs<MeasurementParameterList>> OnPollCompleted;

        [NonSerialized]
        private IDevice _device;
        private string _name;

        public DeviceWrapper()
        {
            // This is only the default for a new entry; a loaded entry gets its saved value.
            BaudRate = 19200;
        }

        public string DeviceIdentifier { get; set; }
        public int COMPort { get; set; }
        public int BaudRate { get; set; }
        public Point LastLocation { get; set; }

        /// <summary>The connected device, or null while it is offline; set a new one to rewire.</summary>
        [XmlIgnore]
        public IDevice InternalDevice
        {
            get { return _device; }
            set
            {
                // The handler is taken off the old device first, so a replaced device no longer
                // raises polls through this wrapper.
                if (_device != null)
                    _device.ValidPoll -= Device_ValidPoll;
                _device = value;
                if (_device == null)
                    return;
                _device.ValidPoll += Device_ValidPoll;
                // A saved name overrides the device's own name.
                if (!string.IsNullOrEmpty(_name))
                    _device.Name = _name;
                // Identifier and port are copied only when none are saved, so a loaded entry keeps
                // the values it had.
                if (string.IsNullOrEmpty(DeviceIdentifier))
                {
                    DeviceIdentifier = _device.DeviceIdentifier;
                    COMPort = _device.COMPort;
                }
            }
        }

        public string Name
        {
            get
            {
                if (_device != null)
                    return _device.Name;
                // With no device and no name set, the entry shows WorkItemIdentifier, which is
                // built from DeviceIdentifier and COMPort.
                return string.IsNullOrEmpty(_name) ? WorkItemIdentifier : _name;
            }
            set
            {
                _name = value;
                if (_device != null)
                    _device.Name = value;
            }
        }

        [XmlIgnore]
        public Image Icon
        {
            // The icon comes only from the device, so an offline entry has none, and setting it
            // while offline is dropped.
            get { return _device == null ? null : _device.Icon; }
            set { if (_device != null) _device.Icon = value; }
        }

        public string WorkItemIdentifier
        {
            get { return DeviceIdentity.WorkItemIdentifier(DeviceIdentifier, COMPort); }
        }

        private void Device_ValidPoll(object sender, DataEventArgs<MeasurementParameterList> e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null test and
            // the call cannot make it null.
            EventHandler<EventArgs<MeasurementParameterList>> handler = OnPollCompleted;
            if (handler != null)
                handler(this, new EventArgs<MeasurementParameterList>(e.Data));
        }

        public override string ToString()
        {
            // ToString gives Name, so plain list controls show the same text as the owner-drawn
            // list.
            return Name;
        }
    }
}
