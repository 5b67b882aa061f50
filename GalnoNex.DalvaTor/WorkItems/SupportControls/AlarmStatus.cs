using System.Windows.Forms;


namespace GalnoNex.DalvaTor.WorkItems.SupportControls
{
    /// <summary>
    /// Represents a 3 position state of an alarm.
    /// </summary>
    internal enum AlarmStatus { None, Cleared, Active};
}
