namespace GalnoNex.ScriptingModule.Properties
{
    /// <summary>
    ///   Strongly-typed access to the scripting module's images (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("GalnoNex.ScriptingModule.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap script
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("script", resourceCulture); }
        }

        internal static System.Drawing.Icon script1
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("script1", resourceCulture); }
        }
    }
}
