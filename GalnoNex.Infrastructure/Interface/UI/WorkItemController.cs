using Microsoft.Practices.CompositeUI;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>Base of the module controllers: runs inside a ControlledWorkItem.</summary>
    public abstract class WorkItemController
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        protected State State => WorkItem?.State;

        public virtual void Run()
        {
        }
    }
}
