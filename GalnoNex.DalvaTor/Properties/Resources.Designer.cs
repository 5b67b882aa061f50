// Strongly typed access to Properties/Resources.resx (images, icons and the alarm sound; blank placeholders).
namespace GalnoNex.DalvaTor.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("GalnoNex.DalvaTor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap controller_icon => (global::System.Drawing.Bitmap)ResourceManager.GetObject("controller_icon");
        internal static global::System.Drawing.Bitmap meter_icon => (global::System.Drawing.Bitmap)ResourceManager.GetObject("meter_icon");
        internal static global::System.Drawing.Bitmap display => (global::System.Drawing.Bitmap)ResourceManager.GetObject("display");
        internal static global::System.Drawing.Bitmap display_alarm => (global::System.Drawing.Bitmap)ResourceManager.GetObject("display_alarm");
        internal static global::System.Drawing.Bitmap search1 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("search1");
        internal static global::System.Drawing.Bitmap device_small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("device_small");
        internal static global::System.Drawing.Icon device_icon => (global::System.Drawing.Icon)ResourceManager.GetObject("device_icon");
        internal static global::System.Drawing.Icon config => (global::System.Drawing.Icon)ResourceManager.GetObject("config");
        internal static global::System.IO.UnmanagedMemoryStream BEEP => ResourceManager.GetStream("BEEP");
    }
}
