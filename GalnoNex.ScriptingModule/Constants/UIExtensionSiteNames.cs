/*
 * Re-exposes the shared UI extension site names under this module's namespace without adding any.
 */
using Infrastructure = GalnoNex.Infrastructure;

namespace GalnoNex.ScriptingModule.Constants
{
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        
    }
}
