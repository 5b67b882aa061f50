// Stand-in for the SandDock docking library (TD.SandDock): dockable windows hosted as tab pages in a panel of the shell.
// Only the members the program calls: DockControl/DockableWindow (Guid, TabImage, Manager, IsOpen, IsDocked, IsFloating,
// Open, Close, Closing, Closed), DockControlClosingEventHandler/Args and SandDockManager (AddWindow, DockControls).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandDock
{
    public delegate void DockControlClosingEventHandler(object sender, DockControlClosingEventArgs e);

    public class DockControlClosingEventArgs : CancelEventArgs
    {
        public DockControlClosingEventArgs(DockControl dockControl) { DockControl = dockControl; }

        public DockControl DockControl { get; }
    }

    public class DockControl : UserControl
    {
        internal TabPage Page;

        public Guid Guid { get; set; } = Guid.NewGuid();

        public Image TabImage { get; set; }

        public SandDockManager Manager { get; set; }

        public bool IsOpen => Page != null;

        public bool IsDocked => IsOpen;

        /// <summary>
        /// IsFloating is fixed at false in this stub, unlike SandDock, whose windows can be
        /// floated; IsDocked is simply IsOpen here.
        /// </summary>
        public bool IsFloating => false;

        public event DockControlClosingEventHandler Closing;

        public event EventHandler Closed;

        public void Open()
        {
            if (Manager == null) throw new InvalidOperationException("The window has no manager.");
            Manager.ShowWindow(this);
        }

        public void Close()
        {
            if (!IsOpen) return;
            var e = new DockControlClosingEventArgs(this);
            Closing?.Invoke(this, e);
            if (e.Cancel) return;
            Manager.HideWindow(this);
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DockableWindow : DockControl
    {
    }

    public class SandDockManager
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill, ImageList = new ImageList() };
        private readonly List<DockControl> _windows = new List<DockControl>();

        public SandDockManager(Control dockHost)
        {
            DockHost = dockHost;
            dockHost.Controls.Add(_tabs);
        }

        private Control DockHost { get; }

        public IList<DockControl> DockControls => _windows.AsReadOnly();

        public void AddWindow(DockControl w)
        {
            w.Manager = this;
            if (_windows.Contains(w)) return;
            _windows.Add(w);
            w.TextChanged += (s, e) => { if (w.Page != null) w.Page.Text = w.Text; };
        }

        internal void ShowWindow(DockControl w)
        {
            AddWindow(w);
            if (w.Page == null)
            {
                w.Page = new TabPage(w.Text);
                if (w.TabImage != null)
                {
                    _tabs.ImageList.Images.Add(w.Guid.ToString(), w.TabImage);
                    w.Page.ImageKey = w.Guid.ToString();
                }
                w.Dock = DockStyle.Fill;
                w.Page.Controls.Add(w);
                _tabs.TabPages.Add(w.Page);
            }
            w.Show();
            _tabs.SelectedTab = w.Page;
            DockHost.Visible = true;
        }

        internal void HideWindow(DockControl w)
        {
            if (w.Page == null) return;
            w.Page.Controls.Remove(w);
            _tabs.TabPages.Remove(w.Page);
            w.Page.Dispose();
            w.Page = null;
        }
    }
}
