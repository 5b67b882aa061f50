// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI.Utility): event data.
using System;

namespace Microsoft.Practices.CompositeUI.Utility
{
    /// <summary>Event arguments carrying one value.</summary>
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data) { Data = data; }
        public TData Data { get; private set; }
    }
}
