using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using TD.SandDock;
using GalnoNex.Infrastructure.Shell.CustomWorkspaces;

namespace GalnoNex.Infrastructure.Shell
{
    /// <summary>
    /// The main window: menus, status strip, the docked list windows on the left and the MDI workspace.
    /// </summary>
    public class ShellForm : Form
    {
        public StatusStrip MainStatusStrip;
        public SandDockManager WindowManager;
        public ToolStripMenuItem ViewMenu;
        public ToolStripMenuItem MacroMenu;

        private readonly Panel leftDockPanel;

        public ShellForm()
        {
            Text = "GalnoNex";
            Size = new Size(1024, 768);
            StartPosition = FormStartPosition.CenterScreen;

            MenuStrip menu = new MenuStrip();
            ViewMenu = new ToolStripMenuItem("&View");
            MacroMenu = new ToolStripMenuItem("&Macro");
            menu.Items.AddRange(new ToolStripItem[] { ViewMenu, MacroMenu });

            MainStatusStrip = new StatusStrip();

            leftDockPanel = new Panel();
            leftDockPanel.Dock = DockStyle.Left;
            leftDockPanel.Width = 300;

            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Left;

            // the last added is docked first
            Controls.Add(splitter);
            Controls.Add(leftDockPanel);
            Controls.Add(MainStatusStrip);
            Controls.Add(menu);
            MainMenuStrip = menu;

            WindowManager = new SandDockManager(leftDockPanel);
        }

        /// <summary>
        /// Registers the MDI workspace the modules show their views in.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            set
            {
                value.Workspaces.Add(new CustomMdiWorkspace(this), "MainWorkspace");

                // the MDI client fills what the docked bars leave
                foreach (Control c in Controls)
                    if (c is MdiClient)
                        c.BringToFront();
            }
        }
    }
}
