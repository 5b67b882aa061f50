/*
 * Module-level names for workspaces and UI extension sites, inheriting the shared infrastructure
 * constants unchanged.
 */
namespace GalnoNex.DataLoggingModule.Constants
{
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
    }

    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
