/*
 * Shell-level extension site names; adds nothing to the inherited interface class.
 */
using GalnoNex.Infrastructure.Interface.Constants;

namespace GalnoNex.Infrastructure.Shell.Constants
{
    public class UIExtensionSiteNames : GalnoNex.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
	
    }
}
