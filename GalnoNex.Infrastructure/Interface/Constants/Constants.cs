/*
 * Holds empty classes for command, event topic, UI extension site and workspace names.
 */
namespace GalnoNex.Infrastructure.Interface.Constants
{
    public class CommandNames
    {
    }

    public class EventTopicNames
    {
    }

    public class UIExtensionSiteNames
    {
    }

    public class WorkspaceNames
    {
    }
}
