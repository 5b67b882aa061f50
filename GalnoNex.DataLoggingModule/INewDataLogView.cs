/*
 * Marker for the new/edit data-log view; the presenter calls nothing on it.
 */
namespace GalnoNex.DataLoggingModule
{
    public interface INewDataLogView
    {
    }
}
