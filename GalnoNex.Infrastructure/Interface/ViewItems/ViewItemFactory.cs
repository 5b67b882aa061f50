using System.Collections.Generic;

namespace GalnoNex.Infrastructure.Interface.ViewItems
{
    /// <summary>The one list of device list entries, shared by the device module's windows.</summary>
    public class ViewItemFactory
    {
        private static readonly ViewItemFactory _factory = new ViewItemFactory();

        public static ViewItemFactory Factory { get { return _factory; } }

        public List<DeviceWrapper> Devices { get; private set; }

        private ViewItemFactory()
        {
            Devices = new List<DeviceWrapper>();
        }
    }
}
