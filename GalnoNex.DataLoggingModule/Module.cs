/*
 * Starts the data-logging module: builds its controlled work item under the root work item and
 * runs the ModuleController, which loads the saved logs and opens the "Data Logs" list window.
 */
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.DataLoggingModule
{
    public class Module : ModuleInit
    {
        WorkItem _rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            ControlledWorkItem<ModuleController> moduleController = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            moduleController.Controller.Run();
        }
    }
}
