/*
 * Backs a dialog for editing one device, which is held in the work item's state under the key
 * "Device". It reads the device's name, info and measured parameters, and writes back the name and
 * parameters. It can also re-run characterization. Saving a name or re-characterizing raises the
 * globally scoped "RefreshItems" event with an empty string, so subscribers can reload their
 * device lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.Measurement;
using GalnoNex.DalvaTor.Properties;

namespace GalnoNex.DalvaTor
{
    public class ModifyDeviceViewPresenter : Presenter<IModifyDeviceView>
    {
        [EventPublication("RefreshItems", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> RefreshDevices;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            CloseView();
        }

        internal ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Window hosts get an icon and a fixed 500 by 440 size. Any other info type only
            // receives a title and a description.
            if (smartPartInfoType == typeof(WindowSmartPartInfo))
            {
                WindowSmartPartInfo wspi = new WindowSmartPartInfo();
                wspi.Icon = Properties.Resources.config;
                wspi.Title = "Modify " + ((IDevice)WorkItem.State["Device"]).Name;
                wspi.Description = "Modify " + ((IDevice)WorkItem.State["Device"]).Name;
                wspi.Width = 500;
                wspi.Height = 440;
                return wspi;
            }
            else
            {
                // The requested type needs a public parameterless constructor and must implement
                // ISmartPartInfo, otherwise CreateInstance or the cast throws.
                ISmartPartInfo spi = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
                spi.Title = "Modify " + ((IDevice)WorkItem.State["Device"]).Name;
                spi.Description = "Modify " + ((IDevice)WorkItem.State["Device"]).Name;
                return spi;
            }
        }

        public string GetDeviceName()
        {
            return ((IDevice)WorkItem.State["Device"]).Name;
        }

        public Dictionary<string, string> GetDeviceInfo()
        {
            // This casts to the concrete DalvaTor type, so it throws InvalidCastException if the
            // state holds any other IDevice.
            return ((DalvaTor)WorkItem.State["Device"]).GetInfo();
        }

        public MeasurementParameter GetParameter(ParameterType p)
        {
            return ((IDevice)WorkItem.State["Device"]).MeasuredParameters.FindByType(p);
        }

        public void SaveParameter(MeasurementParameter p)
        {
            ((IDevice)WorkItem.State["Device"]).MeasuredParameters.SetByType(p);
        }

        public void SaveDevice(string Name)
        {
            ((IDevice)WorkItem.State["Device"]).Name = Name;
            // The event is raised only when at least one subscriber is attached. The empty-string
            // payload carries no device identity.
            if (RefreshDevices != null) RefreshDevices(this, new DataEventArgs<string>(""));
        }

        public void CloseOut(Form owner)
        {
            // A null owner is ignored, so nothing is closed.
            if (owner != null) owner.Close();
        }

        /// <summary>
        /// Characterize runs first, then LoadGasTable, and only after both have returned are
        /// listeners told to refresh.
        /// </summary>
        public void ReCharacterize()
        {
            ((DalvaTor)WorkItem.State["Device"]).Characterize();
            ((DalvaTor)WorkItem.State["Device"]).LoadGasTable();

            if (RefreshDevices != null) RefreshDevices(this, new DataEventArgs<string>(""));
        }
    }
}
