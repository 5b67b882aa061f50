/*
 * Declares the three alarm states None, Cleared and Active; in this order their underlying values
 * are 0, 1 and 2.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using GalnoNex.DalvaTor.WorkItems;
using GalnoNex.DalvaTor.WorkItems.SupportControls;
using GalnoNex.Infrastructure.Device.DeviceBase;

namespace GalnoNex.DalvaTor.SupportControls
{
    internal enum AlarmStatus { None, Cleared, Active };
}
