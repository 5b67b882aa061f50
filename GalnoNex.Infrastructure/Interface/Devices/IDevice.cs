using System;
using System.Collections.Generic;
using System.Drawing;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.Practices.CompositeUI.Utility;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>An entry of a list window: devices, logs, scripts.</summary>
    public interface IListBoxItem
    {
        string Name { get; set; }
        Image Icon { get; set; }
        Point LastLocation { get; set; }
        string WorkItemIdentifier { get; }
    }

    /// <summary>A connected instrument. WorkItemIdentifier is "DeviceIdentifier@COMn".</summary>
    public interface IDevice : IListBoxItem
    {
        int COMPort { get; }
        string DeviceIdentifier { get; }
        MeasurementParameterList MeasuredParameters { get; }
        event EventHandler<DataEventArgs<MeasurementParameterList>> ValidPoll;
        event EventHandler<DataEventArgs<MeasurementParameter>> Alarm;
    }

    public enum DeviceType { UNKNOWN }

    /// <summary>The devices kept in RootWorkItem.State["Devices"] (null gives an empty list).</summary>
    public class IDeviceList : List<IDevice>
    {
        public IDeviceList(IEnumerable<IDevice> devices) : base(devices ?? new IDevice[0]) { }

        public IDevice FindByWorkItemIdentifier(string workItemIdentifier)
        {
            return Find(d => d != null && d.WorkItemIdentifier == workItemIdentifier);
        }
    }

    public interface IProvideDevices
    {
        /// <summary>The device whose WorkItemIdentifier is identifier + "@COM" + comPort, or null.</summary>
        IDevice GetDevice(int comPort, string identifier);
    }
}
