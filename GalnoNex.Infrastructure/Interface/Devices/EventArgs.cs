/*
 * An EventArgs that carries one value of type T, set at construction.
 */
namespace GalnoNex.Infrastructure.Interface
{
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
