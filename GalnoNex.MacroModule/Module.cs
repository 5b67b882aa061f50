/*
 * Loads the macro module: it adds a controlled work item for ModuleController under the root work
 * item and runs that controller.
 */
using GalnoNex.Infrastructure.Interface;
using GalnoNex.MacroModule.Controller;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace GalnoNex.MacroModule
{
    /// <summary>
    /// The macro module: creates and runs its controller.
    /// </summary>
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
            // AddNew builds up the work item, and its OnBuiltUp creates the controller, so
            // Controller is already set when Run is called.
            ControlledWorkItem<ModuleController> moduleController = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            moduleController.Controller.Run();
        }
    }
}
