/*
 * Module command-name constants, adding nothing to the inherited set.
 */
namespace GalnoNex.DataLoggingModule.Constants
{
    public class CommandNames:Infrastructure.Interface.Constants.CommandNames
    {
    }
}
