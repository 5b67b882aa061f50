/*
 * Drives the docked Devices list. Its items are the shared ViewItemFactory device wrappers, which
 * each refresh matches to the live devices held by the DeviceFactory. A refresh runs on the global
 * "RefreshItems" topic and on the factory's online and offline events. Toolbar buttons open the
 * Search window, or publish ModifyDevice for the selected wrapper; the ModifyDevice subscription
 * opens one Modify window per device. Selecting an item opens its device window, adding opens the
 * New Device window, and removing drops the device from the factory.
 */
using Cyvira.Infrastructure;
using GalnoNex.DalvaTor.WorkItems;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.ViewItems;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyvira.Infrastructure.Exceptions;
namespace GalnoNex.DalvaTor
{
    public class ModuleController : BasicModuleController<DeviceWrapper>
    {
        /// <summary>
        /// Items is always the shared ViewItemFactory.Factory.Devices list. The empty setter
        /// discards any assigned list, so this controller and the New Device presenter work on one
        /// list.
        /// </summary>
        public override List<DeviceWrapper> Items
        {
            get => ViewItemFactory.Factory.Devices;
            protected set { }
        }

        private DeviceFactory DeviceFactory { get; set; }

        [EventPublication(Constants.EventTopicNames.ModifyDevice, PublicationScope.Global)]
        public event EventHandler<DataEventArgs<DalvaTor>> ModifyDevice;

        public ModuleController() : base("Devices", "DalvaTorModule")
        {
            WindowTitle = "Devices";
            WindowIcon = Properties.Resources.device_small;
            WindowId = new Guid("a0498b6a-ec30-4feb-957e-11c98496bc0b");

            CanModify = false;
        }

        public override void Run()
        {
            base.Run();

            DockableWindow.AddButton("Search", Properties.Resources.search1, () =>
            {
                // One Search window, kept under "SearchDevice", is reused; it is created only on
                // first use.
                SearchDeviceWorkItem window = WorkItem.Items.Get<SearchDeviceWorkItem>("SearchDevice");
                if (window == null)
                {
                    window = WorkItem.Items.AddNew<SearchDeviceWorkItem>("SearchDevice");
                }

                window.Show(WorkItem.Workspaces["MainWorkspace"]);
            });

            DockableWindow.AddButton("Modify", Properties.Resources.config.ToBitmap(), () =>
            {
                // Publishes only when the selected row wraps a connected DalvaTor. With no
                // selection, or a wrapper whose InternalDevice is null, the click does nothing.
                if ((DockableWindow.SelectedItem as DeviceWrapper)?.InternalDevice is DalvaTor device)
                    ModifyDevice?.Invoke(this, new DataEventArgs<DalvaTor>(device));
            });
        }

        [EventSubscription(Constants.EventTopicNames.ModifyDevice, Thread = ThreadOption.UserInterface)]
        public void OnModifyDevice(object sender, DataEventArgs<DalvaTor> e)
        {
            // Windows are keyed by "Modify" plus the device's WorkItemIdentifier, so modifying the
            // same device again reuses its window instead of opening a second one.
            ModifyDeviceWorkItem window = WorkItem.Items.Get<ModifyDeviceWorkItem>("Modify" + e.Data.WorkItemIdentifier);
            if (window == null)
            {
                window = WorkItem.Items.AddNew<ModifyDeviceWorkItem>("Modify" + e.Data.WorkItemIdentifier);
            }

            // The device is stored in the window's State before Show, so a reused window is shown
            // for the device just requested.
            window.State["Device"] = e.Data;
            window.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        [EventSubscription("RefreshItems", Thread = ThreadOption.UserInterface)]
        public void OnRefreshItems(object sender, DataEventArgs<string> e)
        {
            OnItemsRefreshing();
        }

        protected override void CreateAndPopulateItems()
        {
            try
            {
                // The factory is fetched and its events are hooked only on the first refresh.
                // Hooking on every refresh would add another handler each time, and every
                // connection change would then refresh several times.
                if (DeviceFactory == null)
                {
                    DeviceFactory = WorkItem.RootWorkItem.Items.Get<DeviceFactory>("DeviceFactory");
                    DeviceFactory.OnDeviceOnline += (o, e) => { OnItemsRefreshing(); };
                    DeviceFactory.OnDeviceOffline += (o, e) => { OnItemsRefreshing(); };
                }

                try
                {
                    // Each wrapper without a live device is connected through the factory. The
                    // first failure leaves the loop and is logged, so later wrappers stay
                    // unconnected until the next refresh.
                    foreach (DeviceWrapper d in Items.Where(d => d.InternalDevice == null))
                    {
                        d.InternalDevice = DeviceFactory.GetDevice(d.DeviceIdentifier, d.COMPort, d.BaudRate);
                    }

                }
                catch (Exception ex)
                {
                    DebugLogger.Log("Failed to inject all devices:", ex);
                }


                // Every factory device that no item wraps yet gets a new wrapper, so each live
                // device appears in the list once.
                foreach (IDevice device in DeviceFactory.Devices)
                {
                    if (!Items.Any(d => d.InternalDevice == device))
                    {
                        DeviceWrapper dw = new DeviceWrapper() { InternalDevice = device };

                        Items.Add(dw);
                    }
                }
                // The base population runs only after Items has been matched to the factory's
                // devices.
                base.CreateAndPopulateItems();
            }
            catch (Exception e)
            {
                // Any other failure, including one from the base class, is rethrown with this
                // message; connection failures were already caught and logged above.
                throw new Exception("Unable to refresh devices.", e);
            }
        }

        protected override void OnItemRemoving(DeviceWrapper item)
        {
            // The device is unwired and dropped from the factory, and InternalDevice is cleared.
            // The poll loop then skips the device, and the wrapper no longer holds it.
            WorkItem.RootWorkItem.Items.Get<DeviceFactory>("DeviceFactory").RemoveDevice(item.InternalDevice);
            item.InternalDevice = null;

            // The device window, kept under the wrapper's WorkItemIdentifier, is disposed if one
            // was opened.
            DeviceViewWorkItem window = WorkItem.Items.Get<DeviceViewWorkItem>(item.WorkItemIdentifier);
            window?.Dispose();

            base.OnItemRemoving(item);
        }

        protected override void OnItemAdding()
        {
            // One New Device window, kept under "NewDevice", is reused.
            NewDeviceWorkItem window = WorkItem.Items.Get<NewDeviceWorkItem>("NewDevice");
            if (window == null)
            {
                window = WorkItem.Items.AddNew<NewDeviceWorkItem>("NewDevice");
            }

            window.Show(WorkItem.Workspaces["MainWorkspace"]);
        }

        protected override void OnItemSelected(DeviceWrapper item)
        {

            try
            {
                // Device windows are keyed by the wrapper's WorkItemIdentifier, so selecting the
                // same device again shows its existing window.
                DeviceViewWorkItem window = WorkItem.Items.Get<DeviceViewWorkItem>(item.WorkItemIdentifier);
                if (window == null)
                {
                    window = WorkItem.Items.AddNew<DeviceViewWorkItem>(item.WorkItemIdentifier);
                }

                window.Show(WorkItem.Workspaces["MainWorkspace"], item.WorkItemIdentifier);
            }
            catch (Exception e)
            {
                // A failure is shown to the user and logged instead of escaping the selection
                // handler.
                ExceptionViewer.GlobalExceptionViewer.Show("Unable to launch the device window.", e);
                DebugLogger.Log("Failed to open device view:", e);
            }
        }
    }
}
