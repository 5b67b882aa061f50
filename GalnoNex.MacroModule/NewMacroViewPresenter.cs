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
    /// Provides the presenter interface & implementation for the <see cref="NewMacroView"/>
    /// </summary>
    public class NewMacroViewPresenter : Presenter<INewMacroView>
    {

        [EventPublication("RequestWindowNames", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> RequestWindowNames;

        [EventPublication("RequestOpenWindowNames", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> RequestOpenWindowNames;

        [EventSubscription("PublishWindowNames", Thread = ThreadOption.UserInterface)]
        public void OnPublishWindowNames(object sender, DataEventArgs<List<IListBoxItem>> e)
        {
            if (WindowNameReceived != null)
                 WindowNameReceived(this, e);
        }
        //Window name received event
        public event EventHandler<DataEventArgs<List<IListBoxItem>>> WindowNameReceived;

        [EventSubscription("PublishOpenWindowNames", Thread = ThreadOption.UserInterface)]
        public void OnPublishOpenWindowNames(object sender, DataEventArgs<List<string>> e)
        {
            if (OpenWindowNameReceived != null)
                OpenWindowNameReceived(this, e);
        }
        //Window name received event
        public event EventHandler<DataEventArgs<List<string>>> OpenWindowNameReceived;




        public void RequestWindows()
        {
            if (RequestWindowNames != null)
                RequestWindowNames(this, new DataEventArgs<string>(""));

        }

        public void RequestOpenWindows()
        {
            if (RequestOpenWindowNames != null)
                RequestOpenWindowNames(this, new DataEventArgs<string>(""));

        }



        [EventPublication("RefreshMacros", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> RefreshMacros;


        public void SaveMacro(string name, List<string> windows)
        {
            Macro m = new Macro();
            m.name = name;
            m.work_item_names = windows;

            List<Macro> macros;

            macros = (List<Macro>)WorkItem.Parent.State["Macros"];

            macros.Add(m);



            if (RefreshMacros != null)
                RefreshMacros(this, new DataEventArgs<string>(""));

            try
            {
                WorkItem.Terminate();
            }
            catch
            {
 
            }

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
