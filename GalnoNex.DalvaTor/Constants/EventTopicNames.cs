/*
 * Adds the ModifyDevice event topic name to the inherited topic names.
 */
namespace GalnoNex.DalvaTor.Constants
{
  public class EventTopicNames : GalnoNex.Infrastructure.Interface.Constants.EventTopicNames
  {
    public const string ModifyDevice = "ModifyDevice";
  }
}
