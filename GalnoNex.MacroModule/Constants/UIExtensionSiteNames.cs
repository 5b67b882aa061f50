/*
 * Reuses the shared infrastructure extension site names for this module, adding only an empty
 * constructor.
 */
namespace GalnoNex.MacroModule.Constants
{
    /// <summary>
    /// Constants for UIExtensionSites
    /// </summary>
    public class UIExtensionSiteNames : GalnoNex.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        public UIExtensionSiteNames()
        {
        }
    }

}
