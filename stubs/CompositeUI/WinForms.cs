// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI.WinForms): window info and the form shell application.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>How a smart part is shown in a window.</summary>
    public class WindowSmartPartInfo : SmartPartInfo
    {
        public WindowSmartPartInfo()
        {
            ControlBox = true;
            MaximizeBox = true;
            MinimizeBox = true;
        }

        public Icon Icon { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Point Location { get; set; }
        public bool Modal { get; set; }
        public bool ControlBox { get; set; }
        public bool MaximizeBox { get; set; }
        public bool MinimizeBox { get; set; }
    }

    /// <summary>Starts a Windows Forms application: root work item, shell form, modules from ProfileCatalog.xml.</summary>
    public abstract class FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        private TWorkItem rootWorkItem;

        public TWorkItem RootWorkItem { get { return rootWorkItem; } }
        protected TShell Shell { get; private set; }

        protected virtual void BeforeShellCreated() { }
        protected virtual void AfterShellCreated() { }

        public void Run()
        {
            Control marshaller = new Control();
            marshaller.CreateControl();
            IntPtr handle = marshaller.Handle;
            UIThread.Marshaller = marshaller;
            try
            {
                rootWorkItem = new TWorkItem();
                UIElementAdapterFactoryCatalog catalog = new UIElementAdapterFactoryCatalog();
                catalog.RegisterFactory(new ToolStripAdapterFactory());
                rootWorkItem.Services.Add<IUIElementAdapterFactoryCatalog>(catalog);
                rootWorkItem.BuildUp(rootWorkItem);
                rootWorkItem.CallOnBuiltUp(rootWorkItem.ID);

                BeforeShellCreated();
                Shell = rootWorkItem.Items.AddNew<TShell>();
                Shell.FormClosed += OnShellClosed;
                AfterShellCreated();
                LoadModules();
                Application.Run(Shell);
            }
            finally
            {
                UIThread.Marshaller = null;
                marshaller.Dispose();
            }
        }

        private void OnShellClosed(object sender, FormClosedEventArgs e)
        {
            try { rootWorkItem.Save(); }
            catch (Exception ex) { Trace.WriteLine("Unable to save root state: " + ex.Message); }
            rootWorkItem.Terminate();
        }

        /// <summary>Loads, in order, the assemblies listed in ProfileCatalog.xml and runs each of their ModuleInit classes.</summary>
        private void LoadModules()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string catalogFile = Path.Combine(baseDir, "ProfileCatalog.xml");
            if (!File.Exists(catalogFile)) return;
            // Modules load in catalog order here, with no sorting by dependency; CAB's module
            // loader orders them by their declared dependencies.
            foreach (XElement module in XDocument.Load(catalogFile).Descendants())
            {
                if (module.Name.LocalName != "ModuleInfo") continue;
                XAttribute file = module.Attribute("AssemblyFile");
                if (file == null || file.Value.Trim().Length == 0) continue;
                string path = Path.Combine(baseDir, file.Value.Trim());
                Assembly assembly;
                try { assembly = Assembly.Load(AssemblyName.GetAssemblyName(path)); }
                catch (FileLoadException) { assembly = Assembly.LoadFrom(path); }
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsAbstract || !typeof(ModuleInit).IsAssignableFrom(type)) continue;
                    ModuleInit init = (ModuleInit)Builder.Create(type, rootWorkItem);
                    rootWorkItem.BuildUp(init);
                    init.AddServices();
                    init.Load();
                }
            }
        }
    }
}
