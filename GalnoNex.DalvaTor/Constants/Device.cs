/*
 * Extends the shared UI extension site and command name sets with this module's device-list
 * command.
 */
namespace GalnoNex.DalvaTor.Constants
{
    public class UIExtensionSiteNames:GalnoNex.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }

    public class CommandNames:GalnoNex.Infrastructure.Interface.Constants.CommandNames
    {
        public const string ViewDeivceList = "ViewDeivceList";
    }
}
