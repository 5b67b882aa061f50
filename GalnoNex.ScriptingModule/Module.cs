#region Using Directives



using GalnoNex.Infrastructure.Interface;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;

using Microsoft.Practices.ObjectBuilder;

#endregion

namespace GalnoNex.ScriptingModule
{
    /// <summary>
    /// The controller module for the scripting module.
    /// </summary>
    public class Module : ModuleInit
    {
        #region Fields

        WorkItem _rootWorkItem;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the Scripting module.
        /// </summary>
        /// <param name="rootWorkItem">The root workitem of the application.</param>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }
        #endregion

        #region Methods

        /// <summary>
        /// The load method for the module. Builds all the workitems and such.
        /// </summary>
        public override void Load()
        {
            base.Load();

            //Create and run the module controller.
            ControlledWorkItem<ModuleController> moduleController = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            moduleController.Controller.Run();
        }

        #endregion
    }
}
