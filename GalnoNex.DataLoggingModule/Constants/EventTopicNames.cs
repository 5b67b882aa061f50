/*
 * Event topic names for this module, all inherited unchanged from the shared infrastructure set.
 */
namespace GalnoNex.DataLoggingModule.Constants
{
    public class EventTopicNames : GalnoNex.Infrastructure.Interface.Constants.EventTopicNames
    {
        public EventTopicNames() { }

    }
}
