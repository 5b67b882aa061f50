using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GalnoNex.Infrastructure.Interface;

namespace GalnoNex.DalvaTor
{
    /// <summary>
    /// Represents a device configuration item for a galnonex io
    /// device. This structure is used to deserialize an xml document
    /// defining a particular device's input and output registers.
    /// </summary>
    [Serializable]
    public class DeviceRegister
    {
        [XmlAttribute]
        public int location;
        [XmlAttribute]
        public int value;
        [XmlAttribute]
        public string mapped_name;

        public DeviceRegister()
        {
        }

        public DeviceRegister(int _loc, int _val, string _name)
        {
            location = _loc;
            value = _val;
            mapped_name = _name;
        }
    }

    /// <summary>
    /// An enumeration of the control algorithms supported on 
    /// the 16 Series device.
    /// </summary>
    public enum ControlAlgorithm
    {
        [ControlAlgorithmDescription("PDF")]
        PDF,
        [ControlAlgorithmDescription("PD²I")]
        PD2I
    }

    /// <summary>
    /// A collection class for device registers. This is a specialized
    /// collection type to also support specialized find functins within
    /// the collection object.
    /// </summary>
    [Serializable]
    public class DeviceRegisterList : List<DeviceRegister>
    {
        public new void Add(DeviceRegister d)
        {
            this.Remove(d);
            base.Add(d);
        }

        public DeviceRegister FindByLocation(int _location)
        {
            return Find(delegate(DeviceRegister t) { return t.location == _location; });
        }

        /// <summary>
        /// The mapping is the string that a the register maps to in the control device that
        /// the PropertyProcessingManager will use to determine the value of the register.
        /// </summary>
        public DeviceRegister FindByMapping(string _mapping)
        {
            return Find(delegate(DeviceRegister t) { return t.mapped_name == _mapping; });
        }

        private bool Remove(DeviceRegister reg)
        {
            foreach (DeviceRegister dr in this)
            {
                if (dr.location == reg.location)
                {
                    base.Remove(dr);
                    return true;
                }
            }
            return false;
        }

    }
}
