using Microsoft.Practices.CompositeUI;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>A work item that builds its controller when it is added to its parent.</summary>
    public sealed class ControlledWorkItem<TController> : WorkItem where TController : class, new()
    {
        public TController Controller { get; private set; }

        protected override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            Controller = Items.AddNew<TController>();
        }
    }
}
