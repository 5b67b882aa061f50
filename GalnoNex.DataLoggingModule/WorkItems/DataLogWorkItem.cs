using Microsoft.Practices.CompositeUI;

namespace GalnoNex.DataLoggingModule.WorkItems
{
    /// <summary>
    /// The work item of one data log, keyed by the log's WorkItemIdentifier; the module controller
    /// disposes it when the log is removed.
    /// </summary>
    public class DataLogWorkItem : WorkItem
    {
    }
}
