/*
 * Registers this module's device handling with the root work item. On load it puts one
 * DeviceFactory into the root items under the key "DeviceFactory", where the controller and
 * presenters look it up. It then starts ModuleController in a new child work item.
 */
using Cyvira.Infrastructure;
using Cyvira.Infrastructure.Exceptions;
using GalnoNex.DalvaTor.Properties;
using GalnoNex.DalvaTor.WorkItems;
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.ViewItems;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using System.Windows;

namespace GalnoNex.DalvaTor
{
    public class Module : ModuleInit
    {
        private readonly WorkItem _rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();

            // The factory is added before the controller is started, because
            // ModuleController.CreateAndPopulateItems fetches it by this key.
            _rootWorkItem.Items.Add(new DeviceFactory(_rootWorkItem), "DeviceFactory");
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller.Run();
        }
    }
}
