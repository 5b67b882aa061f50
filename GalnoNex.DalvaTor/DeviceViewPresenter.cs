/*
 * Shows one device's view: it finds the device wrapper whose WorkItemIdentifier matches the work
 * item's "DeviceName" state, forwards that device's poll results to its own subscribers, and
 * builds the smart-part info used to host the view. OnViewReady and GetSmartPartInfo each resolve
 * the device if it is not set yet, so either may run first. DoCloseView detaches the device
 * handler before closing, so the device no longer calls into a closed presenter.
 */
using System;
using System.Linq;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;


using GalnoNex.Infrastructure.Interface.Measurement;

using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.ViewItems;
using GalnoNex.DalvaTor.Properties;

namespace GalnoNex.DalvaTor
{
    public class DeviceViewPresenter : Presenter<IDeviceView>
    {
        #region DPM:
        #region OnPollCompleted
        public event EventHandler<EventArgs<MeasurementParameterList>> OnPollCompleted;
        #endregion OnPollCompleted
        #endregion DPM:

        #region Class level variables
        DeviceWrapper Device { get; set; }
        #endregion Class level variables

        #region Class smanthics

        public override void OnViewReady()
        {
            // The lookup runs only while Device is unset, so later calls reuse the found wrapper.
            if (Device == null && WorkItem != null)
            {
                Device = ViewItemFactory.Factory.Devices.FirstOrDefault(d => d.WorkItemIdentifier == WorkItem.State["DeviceName"].ToString());
            }

            Device.OnPollCompleted += Device_OnPollCompleted;

            base.OnViewReady();
        }

        void Device_OnPollCompleted(object sender, EventArgs<MeasurementParameterList> e)
        {
            // The event is null when nothing has subscribed, so it is raised only if a handler
            // exists.
            if (OnPollCompleted != null)
                OnPollCompleted(this, new EventArgs<MeasurementParameterList>(e.Data));
        }

        public DeviceWrapper GetDevice()
        {
            return Device;
        }
        public void DoCloseView()
        {
            Device.OnPollCompleted -= Device_OnPollCompleted;

            CloseView();
        }

        #endregion Class smanthics

        #region Override(s)

        internal ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            if (Device == null && WorkItem != null)
            {
                Device = ViewItemFactory.Factory.Devices.FirstOrDefault(d => d.WorkItemIdentifier == WorkItem.State["DeviceName"].ToString());
            }

            // Window hosts get the device icon and a fixed 680 by 485 size.
            if (smartPartInfoType == typeof(WindowSmartPartInfo))
            {
                ISmartPartInfo viewInfoWindow = new WindowSmartPartInfo()
                {
                    Title = Device.Name,
                    Icon = Properties.Resources.device_icon,
                    Description = Device.Name,
                    Width = 680,
                    Height = 485
                };

                return viewInfoWindow;
            }
            else
            {
                // Other info types are built by reflection, so they need a public parameterless
                // constructor.
                ISmartPartInfo viewInfo = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
                viewInfo.Title = Device.Name;
                viewInfo.Description = Device.Name;

                return viewInfo;
            }
        }
        #endregion Override(s)
    }
}
