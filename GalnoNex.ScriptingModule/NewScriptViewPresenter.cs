/*
 * Backs the new/edit script view, keeping its data in the CAB WorkItem hierarchy: the script being
 * edited sits in this WorkItem's "TargetScript" state, the saved scripts in the parent's "Scripts"
 * list, and devices in the root's "Devices" list. Saving swaps the script into the parent list,
 * publishes RefreshItems, then closes the view and terminates the WorkItem. Reflection over loaded
 * assemblies finds classes implementing IScriptableObjects and lists their scriptable method
 * names. The window's title and description depend on whether a target script exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using GalnoNex.Infrastructure.Interface;

using System.Reflection;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GalnoNex.ScriptingModule
{
    public class NewScriptViewPresenter : Presenter<INewScriptView>
    {
        /// <summary>
        /// Published through the event broker topic "RefreshItems" with an empty string payload, so
        /// subscribers carry no data and must re-read state themselves.
        /// </summary>
        [EventPublication("RefreshItems")]
        public event EventHandler<DataEventArgs<string>> RefreshItems;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            this.CloseView();
        }

        public void SaveScript(Script script, Form owner)
        {
            // A non-null target means an edit: removing the original before adding keeps the save
            // a replacement rather than a duplicate; a null target simply appends.
            Script targetScript = (Script)this.WorkItem.State["TargetScript"];
            if (targetScript != null)
                ((List<Script>)this.WorkItem.Parent.State["Scripts"]).Remove(targetScript);
            ((List<Script>)this.WorkItem.Parent.State["Scripts"]).Add(script);
            // Raised after the list changes so subscribers already see the saved script.
            if (RefreshItems != null)
                RefreshItems(this, new DataEventArgs<string>(""));
            // The view is closed before its WorkItem is terminated, and the owner form is closed
            // last.
            this.CloseView();
            this.WorkItem.Terminate();
            if (owner != null)
                owner.Close();
        }

        public List<string> GetMethods(Type t)
        {
            try {
                // The type needs a parameterless constructor, and the instance exists only to read
                // ScriptableMethods; on any exception the error is shown and null returned, so
                // callers must handle null.
                IScriptableObjects scriptableObject = (IScriptableObjects)Activator.CreateInstance(t, null, null);
                List<string> methods = new List<string>();
                foreach (MethodInfo mi in scriptableObject.ScriptableMethods)
                {
                    methods.Add(mi.Name);
                }
                scriptableObject = null;
                return methods;
            } catch (Exception e) {
                MessageBox.Show(e.ToString());
                return null;
            }
        }

        public List<KeyValuePair<Assembly, Type>> GetScriptableObjects()
        {
            List<KeyValuePair<Assembly, Type>> scriptableObjects = new List<KeyValuePair<Assembly, Type>>();
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();

            // Every assembly in the current AppDomain is scanned; the interface is matched by its
            // full name.
            foreach (Assembly a in assemblies)
            {
                System.Diagnostics.Trace.WriteLine(a.FullName);
                foreach (Type t in a.GetTypes())
                {
                    if (t.IsClass == true)
                    {
                        if ((t.GetInterface("GalnoNex.Infrastructure.Interface.IScriptableObjects")) != null)
                        {
                            scriptableObjects.Add(new KeyValuePair<Assembly, Type>(a, t));
                        }
                    }

                }
            }

            return scriptableObjects;
        }

        public Script GetTargetScript()
        {
            return (Script)this.WorkItem.State["TargetScript"];
        }

        public List<IDevice> GetDevices()
        {
            return (List<IDevice>)this.WorkItem.RootWorkItem.State["Devices"];
        }

        public IDevice FindDevice(string WI)
        {
            // Wraps the root "Devices" list to look a device up by its WorkItemIdentifier.
            IDeviceList deviceList = new IDeviceList((List<IDevice>)this.WorkItem.RootWorkItem.State["Devices"]);
            return deviceList.FindByWorkItemIdentifier(WI);
        }

        public List<KeyValuePair<string, string>> GetRegisteredObjects()
        {
            List<KeyValuePair<string, string>> registeredObjects = new List<KeyValuePair<string, string>>();
            List<IDevice> devices = ((List<IDevice>)this.WorkItem.RootWorkItem.State["Devices"]);
            foreach (IDevice device in devices)
            {
                // Pairs display name with identifier, '@' replaced by '_', so "dev@1" becomes
                // "dev_1".
                registeredObjects.Add(new KeyValuePair<string, string>(device.Name, device.WorkItemIdentifier.Replace('@', '_')));
            }
            return registeredObjects;
        }

        public string TranslateCommand(string device, string command)
        {
            return "";

        }

        internal ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            Script targetScript = (Script)this.WorkItem.State["TargetScript"];
            // Window hosts get a fixed 500x500 size and the script icon.
            if (smartPartInfoType == typeof(WindowSmartPartInfo))
            {
                WindowSmartPartInfo info = new WindowSmartPartInfo();
                info.Width = 500;
                info.Height = 500;
                info.Icon = Properties.Resources.script1;
                if (targetScript != null)
                {
                    // For a target named "Startup" this gives "Edit Script - Startup".
                    info.Title = "Edit Script - " + targetScript.Name;
                    info.Description = "Edit Script - " + targetScript.Name;
                }
                else
                {
                    info.Title = "New Script";
                    info.Description = "New Script";
                }
                return info;
            }
            else
            {
                // Other info types are built through their parameterless constructor and get only
                // title and description.
                ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
                if (targetScript != null)
                {
                    info.Title = "Edit Script - " + targetScript.Name;
                    info.Description = "Edit Script - " + targetScript.Name;
                }
                else
                {
                    info.Title = "New Script";
                    info.Description = "New Script"; 
                }
                return info;
            }
        }
    }
}
