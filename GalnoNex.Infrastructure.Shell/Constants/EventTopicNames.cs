/*
 * Shell-level event topic names; adds nothing to the inherited interface class.
 */
using GalnoNex.Infrastructure.Interface.Constants;

namespace GalnoNex.Infrastructure.Shell.Constants
{
    public class EventTopicNames : GalnoNex.Infrastructure.Interface.Constants.EventTopicNames
    {
    
    }
}
