using System;
using System.Collections.Generic;
using GalnoNex.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using GalnoNex.MacroModule.Constants;
using GalnoNex.MacroModule.Controller;

namespace GalnoNex.MacroModule
{
    /// <summary>
    /// Provides the presenter interface & implementation for the <see cref="ManageMacroView"/>
    /// </summary>
    public class ManageMacroViewPresenter : Presenter<IManageMacroView>
    {


        [EventPublication("RefreshMacros", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> RefreshMacros;


        public List<Macro> GetMacros()
        {
            return (List<Macro>)WorkItem.State["Macros"];
        }

        public void DeleteMacro(Macro m)
        {

            List<Macro> macros = (List<Macro>)WorkItem.Parent.State["Macros"];


            macros.Remove(m);


            if (RefreshMacros != null)
                RefreshMacros(this, new DataEventArgs<string>(""));


        }


        public void LaunchNewWorkItem()
        { 


           NewMacroWorkItem newMacro = WorkItem.Parent.WorkItems.Get<NewMacroWorkItem>("NewMacro");

            if (newMacro == null)
                newMacro = WorkItem.Parent.WorkItems.AddNew<NewMacroWorkItem>("NewMacro");

            newMacro.State["Macros"] = WorkItem.Parent.State["Macros"];

            newMacro.Show(WorkItem.Workspaces["MainWorkspace"]);
           
        }


        /// <summary>
        /// Called when the view is ready.
        /// </summary>
        /// <remarks>
        /// <para>This method is called when a presenter is created for a view instance. For example, if a view is wrapped in a workspace, the method is called after the WorkItemController adds the view to the workspace. If a view is instantiated from inside of another view, then the presenter is probably created and the method called from the constructor of the parent view.</para>
        /// <para>This allows views to attach data to presenter constructors, but then to wait until a specific point in time (namely, when this method is called) to actually manipulate the data.</para>
        /// </remarks>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }



        public void OnCloseView()
        {
            CloseView();
        }
    }
}
