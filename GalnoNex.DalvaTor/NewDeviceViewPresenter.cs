/*
 * Adds devices to the device list: the ports the program knows, a probe for one unit, and the connection of a unit
 * through the DeviceFactory. Serves the New Device and Search Device views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.ViewItems;

namespace GalnoNex.DalvaTor
{
    public interface INewDeviceView
    {
    }

    public class NewDeviceViewPresenter : Presenter<INewDeviceView>
    {
        [EventPublication("RefreshItems", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> RefreshDevices;

        private DeviceFactory Factory => WorkItem.RootWorkItem.Items.Get<DeviceFactory>("DeviceFactory");

        /// <summary>
        /// The ports the program knows (RootWorkItem.State["PortNames"]), the last one used first.
        /// </summary>
        internal List<port_holder> GetPorts()
        {
            Dictionary<int, string> names = (Dictionary<int, string>)WorkItem.RootWorkItem.State["PortNames"] ?? new Dictionary<int, string>();
            return names.OrderBy(p => p.Key != DeviceSettings.StaticSettings.LastCOM).ThenBy(p => p.Key)
                .Select(p => new port_holder { Port = p.Key, Name = p.Value }).ToList();
        }

        internal bool Answers(string identifier, int port, int baud)
        {
            return Factory.Answers(identifier, port, baud);
        }

        /// <summary>
        /// Connects the unit and puts it in the device list; throws when it cannot be connected.
        /// </summary>
        internal void AddDevice(string identifier, int port, int baud)
        {
            IDevice device = Factory.GetDevice(identifier, port, baud);
            DeviceWrapper wrapper = ViewItemFactory.Factory.Devices.FirstOrDefault(d => d.InternalDevice == device);
            if (wrapper == null)
                ViewItemFactory.Factory.Devices.Add(wrapper = new DeviceWrapper() { InternalDevice = device });
            wrapper.BaudRate = baud;

            if (RefreshDevices != null) RefreshDevices(this, new DataEventArgs<string>(""));
        }

        internal void OnCloseView()
        {
            CloseView();
        }

        internal static ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType, string title, int width, int height)
        {
            ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            info.Title = title;
            info.Description = title;
            if (info is WindowSmartPartInfo window)
            {
                window.Width = width;
                window.Height = height;
            }
            return info;
        }
    }
}
