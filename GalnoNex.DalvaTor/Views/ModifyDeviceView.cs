/*
 * Modifies a device: its name, its information, and one page per measured quantity (alarms, custom expression and
 * units, Resources/CustomTabPage). Re-characterize translates the device's registers again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalnoNex.DalvaTor.Resources;
using GalnoNex.Infrastructure.Interface.Measurement;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.DalvaTor
{
    public interface IModifyDeviceView
    {
    }

    [SmartPart]
    public class ModifyDeviceView : UserControl, IModifyDeviceView, ISmartPartInfoProvider
    {
        private ModifyDeviceViewPresenter _presenter;
        private readonly TextBox _name = new TextBox { Location = new Point(55, 8), Width = 240 };
        private readonly TabControl _tabs = new TabControl { Location = new Point(5, 36), Size = new Size(470, 330) };
        private readonly ListView _info = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        /// <summary>
        /// Holds one CustomTabPage per quantity page, in tab order. Save reads the pages from here
        /// rather than from the tabs.
        /// </summary>
        private readonly List<CustomTabPage> _pages = new List<CustomTabPage>();

        [CreateNew]
        public ModifyDeviceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public ModifyDeviceView()
        {
            Size = new Size(480, 400);
            _info.Columns.Add("Property", 150);
            _info.Columns.Add("Value", 270);
            // The Device page is always the first tab; Fill keeps it and rebuilds only the tabs
            // after it.
            TabPage infoPage = new TabPage("Device");
            infoPage.Controls.Add(_info);
            _tabs.TabPages.Add(infoPage);
            NewDeviceView.AddCaption(this, "Name:", 5, 8);

            Button recharacterize = new Button { Text = "Re-characterize", Location = new Point(5, 372), Width = 100 };
            recharacterize.Click += (o, e) => Recharacterize();
            Button save = new Button { Text = "Save", Location = new Point(315, 372) };
            save.Click += (o, e) => Save();
            Button close = new Button { Text = "Close", Location = new Point(400, 372) };
            close.Click += (o, e) => _presenter.OnCloseView();
            Controls.AddRange(new Control[] { _name, _tabs, recharacterize, save, close });
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            Fill();
            base.OnLoad(e);
        }

        private void Fill()
        {
            _name.Text = _presenter.GetDeviceName();
            _info.Items.Clear();
            foreach (KeyValuePair<string, string> kv in _presenter.GetDeviceInfo())
                _info.Items.Add(new ListViewItem(new[] { kv.Key, kv.Value }));

            // Disposing a tab removes it from the control, so this leaves only the Device page.
            // _pages is cleared to match.
            while (_tabs.TabPages.Count > 1)
                _tabs.TabPages[1].Dispose();
            _pages.Clear();
            // Pages follow DalvaTor.ExpectedOrder. A type is skipped when the device has no such
            // parameter or the type is not quantitative.
            foreach (ParameterType pt in DalvaTor.ExpectedOrder)
            {
                MeasurementParameter p = _presenter.GetParameter(pt);
                if (p == null || !ParameterTypeList.IsQuantatative(pt))
                    continue;
                CustomTabPage page = new CustomTabPage { Dock = DockStyle.Fill };
                page.BindToParameter(p);
                _pages.Add(page);
                TabPage tab = new TabPage(ParameterTypeList.GetDescription(pt)) { AutoScroll = true };
                tab.Controls.Add(page);
                _tabs.TabPages.Add(tab);
            }
        }

        private void Save()
        {
            try
            {
                // Every page is saved before any parameter reaches the presenter. An exception
                // from any page therefore passes no parameter on and keeps the window open.
                List<MeasurementParameter> changed = _pages.ConvertAll(page => page.Save());
                changed.ForEach(_presenter.SaveParameter);
                // The name is saved after the parameters, and the window closes only when all of
                // them succeeded.
                _presenter.SaveDevice(_name.Text);
                _presenter.OnCloseView();
            }
            catch (Exception ex)
            {
                // An exception with the message "Stop Saving" ends the save without a message; any
                // other exception is shown.
                if (ex.Message != "Stop Saving")
                    MessageBox.Show("Unable to save the device: " + ex.Message);
            }
        }

        private void Recharacterize()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // After re-characterizing, Fill rebuilds the name, the info list and every
                // quantity page. Edits not yet saved on them are lost.
                _presenter.ReCharacterize();
                Fill();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to characterize the device: " + ex.Message);
            }
            finally
            {
                // The cursor is reset whether characterizing succeeded or failed.
                Cursor = Cursors.Default;
            }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return _presenter.GetSmartPartInfo(smartPartInfoType);
        }

        protected override void Dispose(bool disposing)
        {
            // The presenter is disposed together with the view.
            if (disposing && _presenter != null)
                _presenter.Dispose();
            base.Dispose(disposing);
        }
    }
}
